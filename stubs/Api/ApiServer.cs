// Replaces the maker's web service: every call the TORDALOR app makes,
// answered from ApiData. Queries reply 200 with {"Model":[...]}; the app treats anything else as empty.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static Api.ApiData;

namespace Api;

public static class ApiServer
{
	const string Tordalor = "/api/modules/tordalor", Plain = "text/plain; charset=utf-8";

	/// <summary>
	/// Starts the service on url (port 0: a free one; read app.Urls afterwards). Files in dataDir
	/// (articles.json, versions.json, ...) replace the seed files of the same name.
	/// </summary>
	public static WebApplication Start(string url, string dataDir = null)
	{
		var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions
		{
			ApplicationName = typeof(ApiServer).Assembly.GetName().Name,
			ContentRootPath = AppContext.BaseDirectory
		});
		builder.WebHost.UseUrls(url);
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		var data = new ApiData(Path.Combine(Path.GetDirectoryName(typeof(ApiServer).Assembly.Location), "data"), dataDir);
		builder.Services.AddSingleton(data);
		var app = builder.Build();
		Map(app, data);
		app.StartAsync().GetAwaiter().GetResult();
		return app;
	}

	static void Map(WebApplication app, ApiData data)
	{
		app.MapPost(Tordalor + "/article/query", Query((q, c) => Apply(data.Articles, q)));
		app.MapPost(Tordalor + "/category/query", Query((q, c) => Apply(VisibleCategories(data, User(data, c)), q)));
		app.MapPost(Tordalor + "/article/getFilteredArticlesResults", Query((q, c) => Apply(Search(data, q?["RefinementFilter"]), q)));
		app.MapPost(Tordalor + "/article/getArticleProperties", Query((q, c) => Facets(Search(data, q?["RefinementFilter"]))));
		app.MapPost("/api/modules/store/query", Query((q, c) => Apply(data.Shops, q)));
		app.MapPost("/api/modules/promotion/query", Query((q, c) => Apply(data.Promotions, q)));
		app.MapPost("/api/about/query", Query((q, c) => Apply(data.Contact, q)));
		app.MapPost("/api/modules/favorite/query", Query((q, c) => Apply(Snapshot(FavouritesOf(data, User(data, c))), q)));

		app.MapPost("/api/modules/user-management/authentication/usernameAndPassword", async (HttpContext c) =>
		{
			var form = await c.Request.ReadFormAsync();
			var user = data.Users.FirstOrDefault(u => string.Equals(Str(u["Username"]), form["Username"], StringComparison.OrdinalIgnoreCase)
				&& Str(u["Password"]) == form["Password"]);
			if (user == null)
				return Results.Unauthorized();
			var token = NewToken();
			data.Tokens[token] = Str(user["Username"]);
			return Json(new JsonObject
			{
				["AuthenticationToken"] = token,
				["Username"] = Str(user["Username"]),
				["AllowedCategories"] = user["AllowedCategories"]?.DeepClone() ?? new JsonArray()
			});
		});

		app.MapPost("/api/modules/favorite/create", async (HttpContext c) =>
		{
			var user = User(data, c);
			if (user == null)
				return Results.Unauthorized();
			// The app looks a favourite up by ArticleNumber and shows its ArtNr (picture), Name and Description.
			var post = await Body(c);
			var favourite = new JsonObject
			{
				["Id"] = data.NewId(),
				["ArticleNumber"] = Str(post["ArtNr"]),
				["ArtNr"] = Str(post["ArtNr"]),
				["Name"] = Str(post["Name"]),
				["Description"] = Str(post["Description"])
			};
			var list = FavouritesOf(data, user);
			lock (list)
				list.Add(favourite);
			return Json(new JsonObject { ["Id"] = Str(favourite["Id"]) });
		});

		app.MapPost("/api/modules/favorite/delete", async (HttpContext c) =>
		{
			var user = User(data, c);
			if (user == null)
				return Results.Unauthorized();
			var id = Str(await Body(c));
			var list = FavouritesOf(data, user);
			lock (list)
				return list.RemoveAll(f => Str(f["Id"]) == id) > 0 ? Json(new JsonObject()) : Results.NotFound();
		});

		app.MapPost("/api/modules/shopping-cart/ShoppingCart/postShoppingCart", async (HttpContext c) =>
		{
			var user = User(data, c);
			if (user == null)
				return Results.Unauthorized();
			var id = data.NewId();
			data.Orders.Enqueue(new JsonObject { ["OrderId"] = id, ["User"] = user, ["Cart"] = await Body(c) });
			return Results.Text($"orderId={id}&status=success", Plain);
		});

		app.MapGet("/api/modules/localization/translation/getTranslation", (string resourceKey, string translation) =>
			data.Texts[resourceKey ?? ""]?[translation ?? ""] is JsonNode text ? Results.Text(Str(text), Plain) : Results.NotFound());

		app.MapGet("/version.txt", () => Results.Text(data.VersionsJson, "application/json"));

		app.MapGet(Tordalor + "/article/getImage", (string identifier) =>
			Picture(data.Articles.Any(a => Str(a["ArticleNumber"]) == identifier), identifier));
		app.MapGet(Tordalor + "/category/getImage", (string identifier) =>
			Picture(data.Categories.Any(x => Str(x["Id"]) == identifier), identifier));
		app.MapGet("/api/modules/promotion/getImage", (string promotionId) =>
			Picture(data.Promotions.Any(x => Str(x["Id"]) == promotionId), promotionId));

		app.MapGet("/docs/{number}/{sheet}.pdf", (string number, string sheet) =>
		{
			var article = data.Articles.FirstOrDefault(a => Str(a["ArticleNumber"]) == number);
			var title = sheet switch { "technisch" => "Technisch blad", "veiligheid" => "Veiligheidsblad", _ => null };
			return article == null || title == null
				? Results.NotFound()
				: Results.Bytes(Files.Pdf($"{title}: {Str(article["ArticleName"])}", $"Artikel {number}. {Str(article["Description"])}"), "application/pdf");
		});
	}

	static Delegate Query(Func<JsonNode, HttpContext, IEnumerable<JsonObject>> run)
	{
		Func<HttpContext, Task<IResult>> handler = async c =>
		{
			var query = await Body(c);
			var found = run(query, c).ToList();
			var origin = $"{c.Request.Scheme}://{c.Request.Host}";
			return Json(new JsonObject { ["Model"] = new JsonArray(found.Select(d => (JsonNode)Absolute(Project(d, query), origin)).ToArray()) });
		};
		return handler;
	}

	/// <summary>Stored paths (images, sheets) become absolute addresses on this service.</summary>
	static JsonObject Absolute(JsonObject doc, string origin)
	{
		foreach (var key in doc.Select(p => p.Key).ToList())
			if (doc[key] is JsonValue && Str(doc[key]) is string s && s.StartsWith('/'))
				doc[key] = origin + s;
		return doc;
	}

	static async Task<JsonNode> Body(HttpContext c)
	{
		using var reader = new StreamReader(c.Request.Body);
		return Parse(await reader.ReadToEndAsync());
	}

	static IResult Json(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");

	static string User(ApiData data, HttpContext c)
	{
		var header = c.Request.Headers.Authorization.ToString();
		return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && data.Tokens.TryGetValue(header[7..].Trim(), out var user) ? user : null;
	}

	static List<JsonObject> FavouritesOf(ApiData data, string user) =>
		user == null ? new List<JsonObject>() : data.Favourites.GetOrAdd(user, _ => new List<JsonObject>());

	static List<JsonObject> Snapshot(List<JsonObject> list)
	{
		lock (list)
			return list.ToList();
	}

	/// <summary>A signed-in user sees the categories of the groups (AppId) he is allowed; nobody signed in sees all.</summary>
	static IEnumerable<JsonObject> VisibleCategories(ApiData data, string user)
	{
		var allowed = data.Users.FirstOrDefault(u => Str(u["Username"]) == user)?["AllowedCategories"];
		return allowed == null ? data.Categories : data.Categories.Where(x => Items(allowed).Any(a => Str(a) == Str(x["AppId"])));
	}

	/// <summary>Articles of the group (a category AppId), holding every word of the text, and a value of each refinement.</summary>
	static IEnumerable<JsonObject> Search(ApiData data, JsonNode filter)
	{
		string text = Str(filter?["Query"]), group = Str(filter?["Group"]);
		IEnumerable<JsonObject> found = data.Articles;
		if (!string.IsNullOrEmpty(group))
		{
			var ids = data.Categories.Where(x => Str(x["AppId"]) == group).Select(x => Str(x["Id"])).ToHashSet();
			found = found.Where(a => ids.Contains(Str(a["CategoryId"])));
		}
		foreach (var word in (text ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
			found = found.Where(a => new[] { a["ArticleName"], a["Description"], a["ArticleNumber"] }.Concat(Items(a["ArticleScannableEanNumber"]))
				.Any(x => Str(x)?.Contains(word, StringComparison.OrdinalIgnoreCase) == true));
		foreach (var refinement in Items(filter?["Refinements"]))
		{
			var values = Items(refinement["Values"]).Select(Str).ToList();
			var name = Str(refinement["Name"]);
			if (values.Count > 0)
				found = found.Where(a => Items(a["Properties"]?[name]).Any(v => values.Contains(Str(v))));
		}
		return found.ToList();
	}

	/// <summary>For each property of the articles found: its values with the number of articles having each.</summary>
	static IEnumerable<JsonObject> Facets(IEnumerable<JsonObject> articles) =>
		articles.SelectMany(a => (a["Properties"] as JsonObject ?? new JsonObject()).SelectMany(p => Items(p.Value).Select(v => (p.Key, Value: Str(v)))))
			.GroupBy(x => x.Key)
			.Select(g => new JsonObject
			{
				["Id"] = g.Key,
				["Values"] = new JsonArray(g.GroupBy(x => x.Value).OrderBy(v => v.Key)
					.Select(v => (JsonNode)new JsonObject { ["Val"] = v.Key, ["Count"] = v.Count() }).ToArray())
			});

	static IResult Picture(bool known, string identifier) =>
		known ? Results.Bytes(Files.Bmp(identifier, 64), "image/bmp") : Results.NotFound();
}
