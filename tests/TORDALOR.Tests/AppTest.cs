using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Api;
using PhoneStandIn;
using Xunit;

// The app, the Android stand-in and Xamarin.Forms keep process-wide state: one phone at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORDALOR.Tests
{
	/// <summary>
	/// Each test gets its own web service (on a free loopback port, with its own data folder) and
	/// its own phone (with its own personal folder), started from the app's launcher activity.
	/// </summary>
	public abstract class AppTest : IDisposable
	{
		protected readonly string ApiData = Directory.CreateTempSubdirectory("tordalor-api").FullName;
		protected readonly string PhoneData = Directory.CreateTempSubdirectory("tordalor-phone").FullName;
		protected readonly WebApplication Api;
		protected Phone Phone = new Phone();

		protected AppTest()
		{
			Api = ApiServer.Start("http://127.0.0.1:0", ApiData);
		}

		protected string ApiUrl => Api.Urls.First();

		/// <summary>The web service's data (users, articles, favourites, orders...).</summary>
		protected ApiData Data => Api.Services.GetRequiredService<ApiData>();

		/// <summary>Starts (or starts again) the phone; returns the first screen.</summary>
		protected string StartPhone()
		{
			if (Phone.IsOn)
			{
				Phone.Do("quit");
				Phone = new Phone();
			}
			return Phone.Start(ApiUrl, PhoneData);
		}

		/// <summary>On the login page: types the user name and password, ticks "remember me" if asked, logs in.</summary>
		protected void LogIn(string user = "demo", string password = "demo123", bool remember = false)
		{
			Do("type Gebruikersnaam " + user);
			Do("type Wachtwoord " + password);
			if (remember) Do("tap Onthoud mij");
			Do("tap Inloggen");
		}

		/// <summary>Starts the phone and signs in as demo.</summary>
		protected void SignIn()
		{
			StartPhone();
			LogIn();
		}

		/// <summary>Starts the phone, skips the login (guest) and opens a section of the side menu.</summary>
		protected void OpenAsGuest(string section)
		{
			StartPhone();
			Do("tap Overslaan");
			Do("menu " + section);
		}

		/// <summary>Pulls the page's list down, as a finger does to refresh it; returns the list.</summary>
		protected Xamarin.Forms.ListView PullToRefresh(string name)
		{
			var list = (Xamarin.Forms.ListView)((Xamarin.Forms.Page)Screen.Page).FindByName(name);
			Phone.OnMain(() => { list.BeginRefresh(); return 0; });
			Do("screen");
			return list;
		}

		/// <summary>Runs one phone command and returns the screen after it.</summary>
		protected string Do(string command) => Phone.Do(command);

		protected Screen Screen => Phone.Screen;

		public virtual void Dispose()
		{
			Phone.Dispose();
			Api.StopAsync().Wait();
			Directory.Delete(ApiData, true);
			Directory.Delete(PhoneData, true);
			Assert.Empty(Phone.Errors);
		}
	}
}
