// Replaces the maker's web service: its data (seed files in data/, a data dir may replace any of
// them), the signed-in users' tokens, the favourites per user, the orders received, and the query
// language of its POST .../query calls as the app uses it (Filters EQ, CT on arrays, Sorts ASC,
// Include projections, Limit).
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace Api;

public sealed class ApiData
{
	static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };
	readonly string _seedDir, _dataDir;
	int _lastId;

	public ApiData(string seedDir, string dataDir)
	{
		_seedDir = seedDir;
		_dataDir = dataDir;
		Articles = List("articles");
		Categories = List("categories");
		Shops = List("shops");
		Promotions = List("promotions");
		Contact = List("contact");
		Users = List("users");
		Texts = (JsonObject)Parse(Read("texts"));
	}

	public List<JsonObject> Articles { get; }
	public List<JsonObject> Categories { get; }
	public List<JsonObject> Shops { get; }
	public List<JsonObject> Promotions { get; }
	public List<JsonObject> Contact { get; }
	public List<JsonObject> Users { get; }
	public JsonObject Texts { get; }
	/// <summary>Token → user name, one per sign-in.</summary>
	public ConcurrentDictionary<string, string> Tokens { get; } = new();
	/// <summary>User name → that user's favourites (lock the list to use it).</summary>
	public ConcurrentDictionary<string, List<JsonObject>> Favourites { get; } = new(StringComparer.OrdinalIgnoreCase);
	/// <summary>The shopping carts received, in order.</summary>
	public ConcurrentQueue<JsonObject> Orders { get; } = new();

	/// <summary>The version list, read anew on each call: write versions.json into the data dir to serve another.</summary>
	public string VersionsJson => Read("versions");

	public string NewId() => Interlocked.Increment(ref _lastId).ToString();

	public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24));

	public string Read(string name)
	{
		var own = _dataDir == null ? null : Path.Combine(_dataDir, name + ".json");
		return File.ReadAllText(own != null && File.Exists(own) ? own : Path.Combine(_seedDir, name + ".json"));
	}

	public static JsonNode Parse(string json) => string.IsNullOrWhiteSpace(json) ? null : JsonNode.Parse(json, Options);

	List<JsonObject> List(string name) => ((JsonArray)Parse(Read(name))).Select(x => (JsonObject)x).ToList();

	public static string Str(JsonNode node) =>
		node is JsonValue v && v.TryGetValue(out string s) ? s : node?.ToJsonString();

	public static IEnumerable<JsonNode> Items(JsonNode node) => node as JsonArray ?? new JsonArray();

	/// <summary>Filters (all must hold), then Sorts (as text), then Limit (0 or none: all).</summary>
	public static IEnumerable<JsonObject> Apply(IEnumerable<JsonObject> docs, JsonNode query)
	{
		foreach (var filter in Items(query?["Filters"]))
			docs = docs.Where(d => Matches(d, filter)).ToList();
		IOrderedEnumerable<JsonObject> sorted = null;
		foreach (var sort in Items(query?["Sorts"]))
		{
			if (Str(sort["Operator"])?.ToUpperInvariant() != "ASC")
				throw new ArgumentException("unknown sort operator " + Str(sort["Operator"]));
			var name = Str(sort["Name"]);
			sorted = sorted == null ? docs.OrderBy(d => Str(d[name]), Text) : sorted.ThenBy(d => Str(d[name]), Text);
		}
		docs = sorted ?? docs;
		var limit = query?["Limit"] is JsonValue l && l.TryGetValue(out int n) ? n : 0;
		return limit > 0 ? docs.Take(limit) : docs;
	}

	static readonly StringComparer Text = StringComparer.InvariantCultureIgnoreCase;

	static bool Matches(JsonObject doc, JsonNode filter)
	{
		string name = Str(filter["Name"]), value = Str(filter["Value"]);
		var field = name == null ? null : doc[name];
		switch (Str(filter["Operator"])?.ToUpperInvariant())
		{
			case "EQ":
				return field is not JsonArray && Str(field) == value;
			case "CT":
				return Items(field).Any(x => Str(x) == value);
			default:
				throw new ArgumentException("unknown filter operator " + Str(filter["Operator"]));
		}
	}

	/// <summary>Include projections keep the named fields and Id; none keeps all.</summary>
	public static JsonObject Project(JsonObject doc, JsonNode query)
	{
		var copy = (JsonObject)doc.DeepClone();
		var include = Items(query?["Projections"]).Where(p => Str(p["Operator"])?.ToUpperInvariant() == "INCLUDE")
			.Select(p => Str(p["Name"])).ToHashSet(StringComparer.OrdinalIgnoreCase);
		if (include.Count > 0)
			foreach (var key in copy.Select(p => p.Key).Where(k => k != "Id" && !include.Contains(k)).ToList())
				copy.Remove(key);
		return copy;
	}
}
