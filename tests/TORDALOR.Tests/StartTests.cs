/*
 * Tests the app's start, sign-in, guest mode, side menu, update prompt and Back behaviour. Each
 * test starts the app through StartPhone, or through a helper such as SignIn or OpenAsGuest, and
 * then drives it with text commands passed to Do. It then checks what Screen reports (page, items,
 * dialogs, loading and intent) along with UserManager's sign-in state.
 */
using System;
using System.IO;
using System.Linq;
using TORDALOR.Managers;
using TORDALOR.Resx;
using TORDALOR.Views;
using Xunit;

namespace TORDALOR.Tests
{
	/// <summary>Jobs 1, 2, 3, 15 and 16: start, sign-in, side menu, update, back on a section's root page.</summary>
	public class StartTests : AppTest
	{
		/// <summary>
		/// Returns the text of every "menu" item in screen order, so equality checks test both
		/// which entries appear and their order.
		/// </summary>
		string[] MenuItems() => Screen.Items.Where(i => i.Kind == "menu").Select(i => i.Text).ToArray();

		[Fact]
		public void StartWithNothingRememberedShowsLogin()
		{
			StartPhone();
			Assert.IsType<LoginPage>(Screen.Page);
			// Skip(1) ignores the first screen item; the remaining items must match these
			// kind-and-text strings exactly and in order.
			Assert.Equal(new[] { "entry \"Gebruikersnaam\":", "entry \"Wachtwoord\":", "tap [ic_check_box_outline_blank_white_24dp.png] | Onthoud mij",
				"button Inloggen", "button Overslaan" }, Screen.Items.Skip(1).Select(i => i.Kind + " " + i.Text));
		}

		[Fact]
		public void EmptyFieldShowsError()
		{
			StartPhone();
			Do("type Gebruikersnaam demo");
			Do("tap Inloggen");
			// Assert.Single also requires that exactly one dialog is open; it returns that
			// dialog's text for the comparison.
			Assert.Equal("alert \"Fout\": Vul je gebruikersnaam en wachtwoord in. [OK]", Assert.Single(Screen.Dialogs));
			Do("answer ok");
			Assert.IsType<LoginPage>(Screen.Page);
		}

		[Fact]
		public void WrongPasswordShowsLoginErrorAndStays()
		{
			StartPhone();
			LogIn("demo", "wrong");
			Assert.Contains("Inloggen is mislukt", Assert.Single(Screen.Dialogs));
			// The loading indicator must be gone once the failed sign-in has been reported.
			Assert.Null(Screen.Loading);
			Do("answer ok");
			Assert.IsType<LoginPage>(Screen.Page);
			Assert.Null(UserManager.CurrentUser);
		}

		[Fact]
		public void LogInOpensHomeAndMenuOpensEverySectionThenLogsOut()
		{
			SignIn();
			Assert.IsType<HomePage>(Screen.Page);
			Assert.True(UserManager.LoggedIn);
			Do("menu");
			// The expected greeting depends on the current hour: 13 falls in the afternoon band
			// (above 12, up to 18), while 3 and 6 fall in the night band.
			var hour = DateTime.Now.Hour;
			var greeting = hour > 6 && hour <= 12 ? AppResources.MenuGreetingMorning : hour > 12 && hour <= 18
				? AppResources.MenuGreetingAfternoon : hour > 18 ? AppResources.MenuGreetingEvening : AppResources.MenuGreetingNight;
			Assert.Equal(new[] { greeting, "demo" }, Screen.Items.Where(i => i.Kind == "label").Select(i => i.Text));
			Assert.Equal(new[] { "Home", "Favorieten", "Winkelwagen", "Filter", "Verfcalculator", "ColorClicker", "Scanner",
				"Verkooppunten", "Instellingen", "Uitloggen" }, MenuItems());
			// Each entry is opened from the page the previous entry left open, and the list ends
			// on Home.
			foreach (var (item, page) in new[] { ("Favorieten", typeof(FavouritesPage)), ("Winkelwagen", typeof(ShoppingCartPage)),
				("Filter", typeof(Views.Filter.FilterCategoryPage)), ("Verfcalculator", typeof(Views.PaintCalculator.PaintCalculatorPage)),
				("ColorClicker", typeof(ColorClickerPage)), ("Scanner", typeof(ScannerPage)), ("Verkooppunten", typeof(ShopLocatorPage)),
				("Instellingen", typeof(SettingsPage)), ("Home", typeof(HomePage)) })
			{
				Do("menu " + item);
				Assert.IsType(page, Screen.Page);
			}
			Do("menu Uitloggen");
			Assert.IsType<LoginPage>(Screen.Page);
			Assert.False(UserManager.LoggedIn);
		}

		[Fact]
		public void SkipSignsInAsGuest()
		{
			StartPhone();
			Do("tap Overslaan");
			Assert.IsType<HomePage>(Screen.Page);
			Assert.False(UserManager.LoggedIn);
			Assert.Equal("guest", UserManager.CurrentUser.Username);
			Do("menu");
			// The guest name is expected as the last label in the menu.
			Assert.Equal(AppResources.GuestName, Screen.Items.Where(i => i.Kind == "label").Last().Text);
			Assert.Equal(new[] { "Home", "Filter", "Verfcalculator", "ColorClicker", "Scanner", "Verkooppunten", "Instellingen", "Inloggen" },
				MenuItems());
			Do("menu Inloggen");
			Assert.IsType<LoginPage>(Screen.Page);
		}

		[Fact]
		public void RememberOnSignsInAtNextStartRememberOffForgets()
		{
			StartPhone();
			LogIn(remember: true);
			Assert.IsType<HomePage>(Screen.Page);
			// Starting again with the remembered sign-in must go straight to Home as "demo".
			StartPhone();
			Assert.IsType<HomePage>(Screen.Page);
			Assert.Equal("demo", UserManager.CurrentUser.Username);
			Assert.Null(Screen.Loading);
			Do("menu Uitloggen");
			// Signing in again without remember: true must clear the stored sign-in, so the next
			// start shows login.
			LogIn();
			Assert.IsType<HomePage>(Screen.Page);
			StartPhone();
			Assert.IsType<LoginPage>(Screen.Page);
		}

		[Fact]
		public void RememberedCredentialsRefusedLeadToLogin()
		{
			StartPhone();
			LogIn(remember: true);
			// Changing the stored password makes the remembered credentials fail at the next
			// start.
			Data.Users.First(u => (string)u["Username"] == "demo")["Password"] = "changed";
			StartPhone();
			Assert.IsType<LoginPage>(Screen.Page);
			Assert.Null(Screen.Loading);
			// A refused remembered sign-in falls back to login silently, with no dialog.
			Assert.Empty(Screen.Dialogs);
		}

		[Fact]
		public void NewerVersionShowsUpdatePageWhoseButtonOpensTheStore()
		{
			File.WriteAllText(Path.Combine(ApiData, "versions.json"), "[{\"Version\": \"1.0.2.0\"}]");
			StartPhone();
			Assert.IsType<UpdatePage>(Screen.Page);
			Do("tap Update");
			Assert.Equal("Intent { act=android.intent.action.VIEW dat=market://details?id=com.example.tordalor }", Screen.Intent);
		}

		[Fact]
		public void BackOnPaintCalculatorRootStartsHome()
		{
			OpenAsGuest("Verfcalculator");
			// Back on the Verfcalculator section's root page must send the phone to the home
			// screen instead of navigating within the app.
			Do("back");
			Assert.Equal("Intent { act=android.intent.action.MAIN cat=[android.intent.category.HOME] }", Screen.Intent);
		}
	}
}
