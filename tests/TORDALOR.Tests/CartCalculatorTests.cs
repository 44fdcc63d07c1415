/*
 * Drives the signed-in app through the shopping cart and the paint calculator with phone commands,
 * then checks the screen, its dialogs and banners, and what the web service stored. FillCart
 * builds a cart from the article page that a scanned barcode opens, Row finds a cart line by its
 * text, and AnswerCapDialog expects and closes the dialog about the largest packaging unit, which
 * comes up again after several later steps on the cart. Each test runs on the fresh service and
 * phone that AppTest creates.
 */
using System.Linq;
using PhoneStandIn;
using TORDALOR.Models;
using TORDALOR.Views;
using TORDALOR.Views.Android;
using TORDALOR.Views.PaintCalculator;
using Xamarin.Forms;
using Xunit;

namespace TORDALOR.Tests
{
	/// <summary>Jobs 10 (shopping cart) and 11 (paint calculator), signed in as demo.</summary>
	public class CartCalculatorTests : AppTest
	{
		/// <summary>Adds lines of article 1001 from its page (colour, contents choice, amount each), then opens the cart.</summary>
		void FillCart(params string[] lines)
		{
			SignIn();
			Do("menu Scanner");
			Do("scan 8712341001005");
			// Each line is "colour choice amount" split on spaces, so "Wit #2 100" picks Wit,
			// contents choice #2 (shown as 5 L in the cart) and 100; a colour name therefore
			// cannot contain a space.
			foreach (var line in lines.Select(l => l.Split(' ')))
			{
				// This Winkelwagen is the article page's button that shows the pickers; the cart
				// itself is opened from the side menu after the loop.
				Do("tap Winkelwagen");
				Do("pick Kleur " + line[0]);
				Do("pick Inhoud " + line[1]);
				Do("pick Aantal " + line[2]);
				Do("tap ic_add_shopping_cart.png");
			}
			Do("menu Winkelwagen");
		}

		/// <summary>
		/// Gives null when no row holds the text, which is how a deleted line is checked.
		/// </summary>
		Item Row(string text) => Screen.Items.FirstOrDefault(i => i.Kind == "row" && i.Text.Contains(text));

		void AnswerCapDialog()
		{
			Assert.Contains(Screen.Dialogs, d => d.Contains("Van Tordalor Muurverf Mat kan niet meer dan de grootste verpakkingseenheid"));
			Do("answer ok");
		}

		[Fact]
		public void CartCapsDeletesOpensAndOrders()
		{
			// 100 × 5 L is above the maximum packaging unit (60).
			FillCart("Wit #2 100", "Lichtgrijs #1 2");
			AnswerCapDialog();
			// The 100 units of 5 L are capped at 60, while the 2 units of 2,5 L stay as chosen.
			Assert.Contains("Inhoud: 5 L | Kleur: Wit | € 34,95 | Aantal: 60", Row("Wit").Text);
			Assert.Contains("Inhoud: 2,5 L | Kleur: Lichtgrijs | € 34,95 | Aantal: 2", Row("Lichtgrijs").Text);
			// 60 + 2 = 62 units at 34.95 each gives 2166.90, formatted in the test's current
			// culture.
			Assert.True(Screen.Shows($"€ {62 * 34.95:0.00}"));

			// A row's delete control is the screen item numbered right after the row.
			Do($"tap {Row("Lichtgrijs").Number + 1}");
			AnswerCapDialog();
			Assert.Null(Row("Lichtgrijs"));
			// Only the capped line is left: 60 × 34.95 = 2097.00.
			Assert.True(Screen.Shows($"€ {60 * 34.95:0.00}"));

			Do("select " + Row("Wit").Number);
			Assert.IsType<ArticlePage>(Screen.Page);
			Assert.Equal("Tordalor Muurverf Mat", Screen.Title);
			Do("back");
			AnswerCapDialog();

			// The first order is cancelled at the confirm dialog, so the service must still hold
			// no order.
			Do("tap Bestellen");
			Do("answer cancel");
			Assert.Empty(Data.Orders);
			Do("tap Bestellen");
			Assert.Contains(Screen.Dialogs, d => d.StartsWith("confirm \"Bevestigen\": Wil je de bestelling plaatsen?"));
			Do("answer ok");
			Assert.Contains(Screen.Dialogs, d => d.Contains("Je bestelling is geplaatst."));
			Do("answer ok");
			// Once the placed-order dialog is closed, the app is back on its root page.
			Assert.IsType<RootPageAndroid>(Phone.OnMain(() => Xamarin.Forms.Application.Current.MainPage));
			var order = Assert.Single(Data.Orders);
			Assert.Equal("demo", order["User"].ToString());
			// The stored order keeps the capped amount, not the 100 first chosen.
			Assert.Equal("60", order["Cart"]["ShoppingCartArticles"][0]["Amount"].ToString());
			Do("menu Winkelwagen");
			Assert.True(Screen.Shows("Je winkelwagen is leeg"));
		}

		[Fact]
		public void RefusedOrderKeepsTheCart()
		{
			FillCart("Wit #2 3");
			// With its tokens cleared, the service no longer accepts the signed-in session, so the
			// order is refused.
			Data.Tokens.Clear();
			Do("tap Bestellen");
			Do("answer ok");
			Assert.Contains(Screen.Dialogs, d => d.Contains("De bestelling is niet gelukt."));
			Do("answer ok");
			// Leaving the cart and opening it again shows that the refused order left the line
			// untouched.
			Do("menu Home");
			Do("menu Winkelwagen");
			Assert.Contains("Aantal: 3", Row("Wit").Text);
			Assert.Empty(Data.Orders);
		}

		[Fact]
		public async System.Threading.Tasks.Task CartWithoutTheServiceShowsTheErrorAndEmptiesTheTotal()
		{
			FillCart("Wit #2 3");
			// The first refresh runs with the service up and must end with IsRefreshing false
			// again.
			var list = PullToRefresh("ShoppingCartList");
			Assert.False(Phone.OnMain(() => list.IsRefreshing));
			await Api.StopAsync();
			Do("select " + Row("Wit").Number);
			Assert.IsType<ShoppingCartPage>(Screen.Page);
			// The failed lookup keeps the cart on screen with exactly one error dialog.
			Assert.Contains("Er is iets misgegaan.", Screen.Dialogs.Single());
			Do("answer ok");
			// The lines can no longer be refreshed: the list and its total are emptied.
			PullToRefresh("ShoppingCartList");
			Assert.True(Screen.Shows("Je winkelwagen is leeg"));
			Assert.Equal(0.0, ((ViewModels.ShoppingCartViewModel)Screen.Page.BindingContext).ShoppingCartTotal);
		}

		[Fact]
		public void CalculatorFindsCansAndAddsThemToTheCart()
		{
			SignIn();
			Do("menu Verfcalculator");
			foreach (var add in new[] { "Muur", "Deur", "Raam", "Opening" })
				Do("tap " + add);
			// The four rows take their sizes in pairs: wall 10 × 2,5 = 25, door 2 × 1 = 2, window
			// 1 × 1 = 1, opening 1 × 0,5 = 0.5.
			var sizes = new[] { "10", "2,5", "2", "1", "1", "1", "1", "0,5" };
			var entries = Screen.Items.Where(i => i.Kind == "entry").Select(i => i.Number).ToList();
			for (int k = 0; k < sizes.Length; k++)
				Do($"type {entries[k]} {sizes[k]}");
			// Picks 2 in picker 2, the number of coats.
			Do("pick 2 2");
			// (25 − 2 − 1 − 0.5) m² × 2 coats
			Assert.True(Screen.Shows($"{43.0} m²"));

			Do("tap Verder");
			Assert.IsType<SelectCategoryPage>(Screen.Page);
			Do("select 1");
			Do("select Binnenmuurverf");
			Assert.IsType<SelectPaintPage>(Screen.Page);
			Do("tap " + Screen.Items.First(i => i.Kind == "item").Number);
			Do("pick Kleur Wit");
			// 43 m² × 0.125 L/m² = 5.375 L: one can of 5 L and one of 2.5 L.
			Assert.True(Screen.Shows($"1 x 5 L nodig / 1 x {2.5:0.##} L nodig"));
			Do("tap ic_add_shopping_cart.png");
			Assert.Contains("Toegevoegd aan de winkelwagen", Screen.Banners.First());

			Do("menu Winkelwagen");
			// Each can size becomes its own cart line of amount 1; "Inhoud: 2" matches the 2,5 L
			// line.
			Assert.Contains("Inhoud: 5 L | Kleur: Wit | € 34,95 | Aantal: 1", Row("Inhoud: 5 L").Text);
			Assert.Contains($"Inhoud: {2.5:0.##} L | Kleur: Wit | € 34,95 | Aantal: 1", Row("Inhoud: 2").Text);
		}

		[Fact]
		public void OneGroupUserPicksACategoryOfHisGroup()
		{
			// Lichtgrijs has no efficiency: nothing can be worked out for it.
			foreach (var sub in Data.Articles.Single(a => (string)a["ArticleNumber"] == "1001")["SubArticles"].AsArray())
				if ((string)sub["Color"] == "Lichtgrijs") sub["Efficiency"] = null;
			StartPhone();
			// Logs in as the second user instead of demo.
			LogIn("schilder", "kwast123");
			Do("menu Verfcalculator");
			Do("tap Muur");
			Do("type Breedte 5");
			Do("type Hoogte 2,4");
			// Two coats on a wall of 5 × 2,4 = 12 m² give 24 m².
			Do("pick 2 2");
			Do("tap Verder");
			Assert.IsType<SelectCategoryPage>(Screen.Page);
			// Only these three categories, in this order, are offered to this user.
			Assert.Equal(new[] { "Muurverf", "Lakken", "Gereedschap" },
				Screen.Items.Where(i => i.Kind == "row").Select(i => ((Category)((Cell)i.Target).BindingContext).Name));
			Do("select 1");
			Do("select Binnenmuurverf");
			Assert.IsType<SelectPaintPage>(Screen.Page);
			Assert.True(Screen.Shows("Tordalor Muurverf Mat"));
			Do("tap " + Screen.Items.First(i => i.Kind == "item").Number);
			Do("pick Kleur Wit");
			// 24 m² × 0.125 L/m² = 3 L: two cans of 2.5 L.
			Assert.True(Screen.Shows($"2 x {2.5:0.##} L nodig"));
			Do("pick Kleur Lichtgrijs");
			Assert.False(Screen.Shows("nodig"));
			Do("tap ic_add_shopping_cart.png");
			// Without a can count, adding fails with a single banner.
			Assert.Contains("Het artikel kon niet worden toegevoegd", Screen.Banners.Single());
		}

		[Fact]
		public void CalculationWithoutCoatsOrSurfaceIsRefused()
		{
			SignIn();
			Do("menu Verfcalculator");
			Do("tap Muur");
			// Verder is refused first because no coat count is chosen.
			Do("tap Verder");
			Assert.Contains(Screen.Dialogs, d => d.Contains("Kies het aantal lagen."));
			Do("answer ok");
			// With one coat chosen, the empty wall sizes are refused next.
			Do("pick 2 1");
			Do("tap Verder");
			Assert.Contains(Screen.Dialogs, d => d.Contains("Vul de afmetingen in."));
			Do("answer ok");
			Assert.IsType<PaintCalculatorPage>(Screen.Page);
		}
	}
}
