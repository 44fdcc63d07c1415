// Stands in for Xamarin.Auth (not served by any registry here): the account store that keeps accounts per
// service. The Android store is a file private to the app; here it is a JSON file in the app's personal
// folder, so what was saved is there after a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;

namespace Xamarin.Auth
{
	public class Account
	{
		public string Username { get; set; }
		public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
	}

	public class AccountStore
	{
		static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".xamarin.auth.accounts.json");

		public static AccountStore Create(Context context)
		{
			return new AccountStore();
		}

		public IEnumerable<Account> FindAccountsForService(string serviceId)
		{
			return Read().TryGetValue(serviceId, out var accounts) ? accounts : new List<Account>();
		}

		/// <summary>An account of the same user name for the service is replaced.</summary>
		public void Save(Account account, string serviceId)
		{
			var all = Read();
			if (!all.TryGetValue(serviceId, out var accounts))
				all[serviceId] = accounts = new List<Account>();
			accounts.RemoveAll(a => a.Username == account.Username);
			accounts.Add(account);
			Write(all);
		}

		public void Delete(Account account, string serviceId)
		{
			var all = Read();
			if (all.TryGetValue(serviceId, out var accounts) && accounts.RemoveAll(a => a.Username == account.Username) > 0)
				Write(all);
		}

		static Dictionary<string, List<Account>> Read()
		{
			return File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, List<Account>>>(File.ReadAllText(FilePath))
				: new Dictionary<string, List<Account>>();
		}

		static void Write(Dictionary<string, List<Account>> all)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
		}
	}
}
