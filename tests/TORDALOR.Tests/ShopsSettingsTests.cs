/*
 * Drives the colour clicker, the shop locator and the settings and about pages as a guest, mostly
 * checking the Android intents that taps send. The shop tests follow how the three trade switches
 * of the quick menu filter the map's pins. Pins reads the pinned shop names, and Switch taps the
 * n-th switch by its screen number. Some tests change the service's shop or contact data, or stop
 * the service, to check empty and failing cases.
 */
using System.Linq;
using TORDALOR.Views;
using Xunit;

namespace TORDALOR.Tests
{
	/// <summary>Jobs 12–14: colour clicker, shops (map, switches, list, detail), settings and about.</summary>
	public class ShopsSettingsTests : AppTest
	{
		/// <summary>
		/// A pin reads "name — ..."; only the name is kept.
		/// </summary>
		string[] Pins => Screen.Items.Where(i => i.Kind == "pin").Select(i => i.Text.Split(" — ")[0]).ToArray();

		/// <summary>Taps the n-th trade switch of the quick menu (0 Schilder, 1 Stukadoor, 2 Finess).</summary>
		void Switch(int n) => Do("tap " + Screen.Items.Where(i => i.Kind == "switch").ElementAt(n).Number);

		[Fact]
		public void ColourClickerOpensRegistrationAndStore()
		{
			OpenAsGuest("ColorClicker");
			Assert.IsType<ColorClickerPage>(Screen.Page);
			Do("tap Download hier de registratiecode");
			Assert.Contains("act=android.intent.action.VIEW dat=http://register.example/", Screen.Intent);
			Do("tap google_play_badge.png");
			Assert.Contains("dat=market://details?id=com.example.colorclicker", Screen.Intent);
		}

		[Fact]
		public void ShopsMapPinsFollowTradeSwitchesDetailRouteAndCallList()
		{
			OpenAsGuest("Verkooppunten");
			Assert.IsType<ShopLocatorPage>(Screen.Page);
			// With no switch on, all six shops are pinned.
			Assert.Equal(6, Pins.Length);
			Do("tap QuickMenu");
			Assert.Equal(3, Screen.Items.Count(i => i.Kind == "switch"));
			Switch(0);
			Assert.Equal(new[] { "Schildersbedrijf De Kwast", "Verfhandel Kleurrijk", "Afwerking & Co", "Bouwmaterialen Centraal" }, Pins);
			Switch(1);
			// With Schilder and Stukadoor both on, only shops of both trades stay: two of the
			// four.
			Assert.Equal(new[] { "Verfhandel Kleurrijk", "Bouwmaterialen Centraal" }, Pins);
			Do("tap Bouwmaterialen Centraal");
			Assert.IsType<ShopDetailPage>(Screen.Page);
			Assert.Equal("Bouwmaterialen Centraal", Screen.Title);
			Assert.True(Screen.Shows("Tel: 026-4420033"));
			Do("tap Route");
			// Route sends a geo intent with the shop's address as its query.
			Assert.Contains("dat=geo:0,0?q=Rijnkade+3+6811+HA+Arnhem", Screen.Intent);
			Do("tap Bellen");
			Assert.Contains("dat=tel:026-4420033 ", Screen.Intent);

			Do("back");
			Do("tap Lijst");
			Assert.IsType<ShopListPage>(Screen.Page);
			// The list shows all six shops, whatever the switches on the map.
			Assert.Equal(6, Screen.Items.Count(i => i.Kind == "row"));
			Do("select Stukadoorsbedrijf Glad");
			Assert.IsType<ShopDetailPage>(Screen.Page);
			Assert.Equal("Stukadoorsbedrijf Glad", Screen.Title);
		}

		[Fact]
		public void SwitchTurnedOffAgainLeavesNoPins()
		{
			// No shop is a Stukadoor any more.
			foreach (var shop in Data.Shops)
				shop["Category"] = ((string)shop["Category"]).Replace("Stukadoor", "Behanger");
			OpenAsGuest("Verkooppunten");
			Do("tap QuickMenu");
			Switch(2);
			// Finess alone pins three shops.
			Assert.Equal(new[] { "Finess Studio Noord", "Afwerking & Co", "Bouwmaterialen Centraal" }, Pins);
			Switch(2);
			// Turning the only switch off again leaves no pins, not all six.
			Assert.Empty(Pins);
			Assert.Equal(new[] { "off", "off", "off" }, Screen.Items.Where(i => i.Kind == "switch").Select(i => i.Text));
			// Stukadoor and Schilder: no shop is both.
			Switch(1);
			Switch(0);
			// Two switches with no shop in common leave no pins.
			Assert.Empty(Pins);
		}

		[Fact]
		public async System.Threading.Tasks.Task ShopsWithoutTheServiceShowTheLoadErrorAndSwitchesShowNoPins()
		{
			OpenAsGuest("Instellingen");
			await Api.StopAsync();
			Do("menu Verkooppunten");
			Assert.IsType<ShopLocatorPage>(Screen.Page);
			// No loading indicator remains after the failures, and each of the two failed loads
			// brings its own dialog.
			Assert.Null(Screen.Loading);
			Assert.Equal(2, Screen.Dialogs.Count(d => d.Contains("Het laden is mislukt. Probeer het opnieuw.")));
			Do("answer ok");
			Do("answer ok");
			Do("tap QuickMenu");
			Switch(0);
			// With no shops loaded, a switch pins nothing.
			Assert.Empty(Pins);
		}

		[Fact]
		public void SettingsShowVersionDeliveryTextsReviewFeedbackAndAbout()
		{
			OpenAsGuest("Instellingen");
			Assert.IsType<SettingsPage>(Screen.Page);
			Assert.NotNull(Screen.Find("1.0.1.20"));
			Do("tap Levertijden");
			Assert.IsType<DeliveryTimePage>(Screen.Page);
			Assert.True(Screen.Shows("voor 14.00 uur binnen zijn, leveren wij de volgende werkdag"));
			Do("back");
			Do("tap Leveringsvoorwaarden");
			Assert.IsType<DeliveryConditionsPage>(Screen.Page);
			Assert.True(Screen.Shows("Levering franco vanaf 250 euro per bestelling"));
			Do("back");
			Do("tap Beoordeel de app");
			Assert.Contains("dat=market://details?id=com.example.tordalor", Screen.Intent);
			Do("tap Feedback");
			// Feedback sends an e-mail SEND intent whose subject names the service the app is
			// connected to.
			Assert.Contains("act=android.intent.action.SEND typ=message/rfc822 android.intent.extra.EMAIL=[support@vendor.example]", Screen.Intent);
			Assert.Contains("SUBJECT=Feedback for Android com.example.tordalor 1, connected to " + ApiUrl + ", sent from ", Screen.Intent);

			Do("tap Over");
			Assert.IsType<AboutPage>(Screen.Page);
			Assert.True(Screen.Shows("TORDALOR maakt sinds 1952 verf"));
			Do("tap https://www.tordalor.example");
			Assert.Contains("dat=https://www.tordalor.example/", Screen.Intent);
			Do("tap Verfstraat 12");
			// The address is URL-encoded into the geo query, with the comma as %2C.
			Assert.Contains("dat=geo:0,0?q=Verfstraat+12%2C+3811+AB+Amersfoort", Screen.Intent);
		}

		[Fact]
		public void AboutWebsiteThatIsNoAddressOpensNothing()
		{
			// A website value without a scheme.
			Data.Contact.Single(c => (string)c["Id"] == "url")["Value"] = "www.tordalor.example";
			OpenAsGuest("Instellingen");
			Do("tap Over");
			Do("tap www.tordalor.example");
			Assert.IsType<AboutPage>(Screen.Page);
			// The tap keeps the page and sends no intent.
			Assert.False(Screen.Shows("-- intent"));
		}

		[Fact]
		public async System.Threading.Tasks.Task AboutWithServiceRefusingStaysUsable()
		{
			OpenAsGuest("Instellingen");
			await Api.StopAsync();
			Do("tap Over");
			Assert.IsType<AboutPage>(Screen.Page);
			// The about text comes from the service, so it is missing.
			Assert.False(Screen.Shows("TORDALOR maakt sinds 1952"));
			Assert.Contains("Het laden is mislukt. Probeer het opnieuw.", Screen.Dialogs.Single());
			Do("answer ok");
			// This link does not depend on the service and still opens with it stopped.
			Do("tap www.nortenix.be");
			Assert.Contains("dat=http://www.vendor.example/", Screen.Intent);
			Do("back");
			Assert.IsType<SettingsPage>(Screen.Page);
		}
	}
}
