/*
 * Drives the catalogue side of the app with phone commands: the home carousel and tiles, browsing
 * and search, the article page and favourites. The checks look at the screen, the Android intents
 * it sends, the phone's SQLite file and the favourites the web service stored. OpenWallPaint walks
 * from the home tile to the page of article 1001, and Promotion reads the carousel's shown page
 * from its link text. Several tests change or stop the service partway through to check how the
 * app handles refusals and lost connections.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Android.Support.V4.View;
using Android.Views;
using TORDALOR.Views;
using Xunit;

namespace TORDALOR.Tests
{
	/// <summary>Jobs 4–7: home (carousel, tiles), browsing and search, the article page, favourites.</summary>
	public class CatalogueTests : AppTest
	{
		/// <summary>
		/// Needs the home page on screen, as it is after SignIn.
		/// </summary>
		void OpenWallPaint()
		{
			Do("select products.png");
			Do("select Muurverf");
			Do("select Binnenmuurverf");
			Do("select Tordalor Muurverf Mat");
			Assert.IsType<ArticlePage>(Screen.Page);
		}

		/// <summary>
		/// The carousel page in view is the first item whose text carries a promotionId query.
		/// </summary>
		string Promotion => Screen.Items.First(i => i.Text != null && i.Text.Contains("promotionId=")).Text;

		[Fact]
		public void Home_CarouselAdvancesSkipsAfterTouchWrapsAndOpensArticle_TilesOpenSections()
		{
			StartPhone();
			Do("tap Overslaan");
			Assert.IsType<HomePage>(Screen.Page);
			// The service's promotions 1, 2, 3 in reverse.
			Assert.Contains("promotionId=3&", Promotion);
			// The ViewPager under the carousel, reached through the item's Target.
			var pager = (ViewPager)Screen.Items.First(i => i.Kind == "page").Target;
			// A finger on the carousel: the next 4 s advance is skipped, the one after it happens.
			Phone.OnMain(() => pager.OnInterceptTouchEvent(new MotionEvent()));
			// 4.6 s covers only the skipped first tick, so promotion 3 is still shown.
			Do("wait 4.6");
			Assert.Contains("promotionId=3&", Promotion);
			// At 8.6 s the second tick has moved on to promotion 2.
			Do("wait 4");
			Assert.Contains("promotionId=2&", Promotion);
			// What each tick does, twice more: past the last promotion onto the edge copy, then back to the first.
			var carousel = TORDALOR.Droid.Renderers.CarouselControlRenderer.CarouselControl;
			// Swipe runs on the main thread, and the "screen" command then reads the screen again.
			Phone.OnMain(() => { carousel.Swipe(); return 0; });
			Do("screen");
			Assert.Contains("promotionId=1&", Promotion);
			Phone.OnMain(() => { carousel.Swipe(); return 0; });
			Do("screen");
			Assert.Contains("promotionId=3&", Promotion);
			// The adapter holds five pages for the three promotions; after the wrap the pager is
			// at index 1, which shows promotion 3.
			Assert.Equal((1, 5), Phone.OnMain(() => (pager.CurrentItem, pager.Adapter.Count)));

			// Item 1 is the shown promotion, which opens its article.
			Do("tap 1");
			Assert.IsType<ArticlePage>(Screen.Page);
			Assert.Equal("Finess Sierpleister Marmer", Screen.Title);
			Do("back");
			Do("select products.png");
			Assert.IsType<BrowsingCategoryPage>(Screen.Page);
			Assert.True(Screen.Shows("Muurverf") && Screen.Shows("Gereedschap"));
			Do("back");
			Do("select paintcalculator.png");
			Assert.IsType<TORDALOR.Views.PaintCalculator.PaintCalculatorPage>(Screen.Page);
		}

		[Fact]
		public void Browse_CategoriesSubcategoriesArticles_SearchWithRefinementTags()
		{
			StartPhone();
			Do("tap Overslaan");
			Do("select products.png");
			Do("select Muurverf");
			Assert.Equal("Muurverf", Screen.Title);
			// Only the subcategories of the chosen category are listed.
			Assert.True(Screen.Shows("Binnenmuurverf") && Screen.Shows("Gevelverf") && !Screen.Shows("Lakken"));
			Do("select Binnenmuurverf");
			Assert.IsType<BrowsingArticlesPage>(Screen.Page);
			Assert.True(Screen.Shows("Tordalor Muurverf Mat") && !Screen.Shows("Gevelverf Zijdeglans"));

			Do("tap Zoeken");
			Do("type Zoeken verf");
			// Search reaches past the open subcategory: its results include an article that
			// browsing did not show.
			Assert.True(Screen.Shows("Tordalor Muurverf Mat") && Screen.Shows("Tordalor Gevelverf Zijdeglans"));
			Do("tap ic_filter.png");
			Do("select Mat");
			// Back from the filter shows the chosen facet as a tag, which narrows the results.
			Do("back");
			var tag = Screen.Find("Glansgraad: Mat");
			Assert.NotNull(tag);
			Assert.False(Screen.Shows("Gevelverf Zijdeglans"));
			// Tapping the tag removes it, and the article it had filtered out returns.
			Do("tap " + tag.Number);
			Assert.False(Screen.Shows("Glansgraad: Mat"));
			Assert.True(Screen.Shows("Tordalor Gevelverf Zijdeglans"));

			// A result carries only a few fields: the page gets the whole article (its sheets and colours).
			Do("select Tordalor Gevelverf Zijdeglans");
			Assert.IsType<ArticlePage>(Screen.Page);
			Assert.Equal("Tordalor Gevelverf Zijdeglans", Screen.Title);
			Do("tap Kenmerkblad");
			Assert.Contains("/docs/1002/technisch.pdf", Screen.Intent);
		}

		[Fact]
		public void Article_PickersAddToCartFavouriteSheetsAndCalculator()
		{
			SignIn();
			OpenWallPaint();
			Assert.Equal("Tordalor Muurverf Mat", Screen.Title);
			// The same colour and contents are added twice, first with amount 2 and then with
			// amount 3.
			for (int n = 0; n < 2; n++)
			{
				Do("tap Winkelwagen");
				Assert.Contains("[Wit | Gebroken wit | Lichtgrijs]", Screen.Find("\"Kleur\"").Text);
				Do("pick Kleur Gebroken wit");
				Assert.Contains("[2,5 L | 5 L | 10 L]", Screen.Find("\"Inhoud\"").Text);
				Do("pick Inhoud 5 L");
				Assert.Contains("[1 | 2 | 3 |", Screen.Find("\"Aantal\"").Text);
				Do("pick Aantal " + (n + 2));
				Do("tap ic_add_shopping_cart.png");
				Assert.Contains("Toegevoegd aan de winkelwagen", Screen.Banners.Last());
			}
			// The same line twice: 2 + 3.
			var db = Directory.GetFiles(PhoneData, "TORDALORArticle.db", SearchOption.AllDirectories).Single();
			using (var conn = new SQLite.SQLiteConnection(db))
				Assert.Equal(5, conn.ExecuteScalar<int>("select Quantity from Article where SubArticleNumber = ? and Type = 0", "1001-05"));

			// The outline heart marks a non-favourite; tapping it stores the favourite on the
			// service and switches the icon.
			Do("tap ic_unfavorite_big.png");
			Assert.NotNull(Screen.Find("ic_favorite_big.png"));
			Assert.Single(Data.Favourites["demo"], f => f["ArticleNumber"].ToString() == "1001");
			Do("tap ic_favorite_big.png");
			Assert.NotNull(Screen.Find("ic_unfavorite_big.png"));
			Assert.Empty(Data.Favourites["demo"]);

			Do("tap Kenmerkblad");
			// Sheets open as PDF VIEW intents on the service's loopback address, whatever its
			// port.
			Assert.Matches(@"VIEW dat=http://127\.0\.0\.1:\d+/docs/1001/technisch\.pdf typ=application/pdf", Screen.Intent);
			Do("tap Veiligheidsblad");
			Assert.Matches(@"VIEW dat=http://127\.0\.0\.1:\d+/docs/1001/veiligheid\.pdf typ=application/pdf", Screen.Intent);
			Do("tap Verfcalculator");
			Assert.IsType<TORDALOR.Views.PaintCalculator.PaintCalculatorPage>(Screen.Page);
		}

		[Fact]
		public void Favourites_ListOfTheUserOpenAndDelete()
		{
			// Builds a favourite as the service stores it, with a fresh id from the service data.
			JsonObject Favourite(string nr, string name) => new JsonObject { ["Id"] = Data.NewId(), ["ArticleNumber"] = nr, ["ArtNr"] = nr, ["Name"] = name };
			Data.Favourites["demo"] = new() { Favourite("1001", "Tordalor Muurverf Mat"), Favourite("2001", "Tordalor Grondlak") };
			// Another user's favourite must not show up for demo.
			Data.Favourites["schilder"] = new() { Favourite("1002", "Tordalor Gevelverf Zijdeglans") };
			SignIn();
			Do("menu Favorieten");
			Assert.IsType<FavouritesPage>(Screen.Page);
			Assert.True(Screen.Shows("Tordalor Muurverf Mat") && Screen.Shows("Tordalor Grondlak") && !Screen.Shows("Gevelverf"));

			Do("select Tordalor Grondlak");
			Assert.IsType<ArticlePage>(Screen.Page);
			Assert.Equal("Tordalor Grondlak", Screen.Title);
			// An article opened from favourites shows the filled heart.
			Assert.NotNull(Screen.Find("ic_favorite_big.png"));
			Do("back");

			var row = Screen.Find("Tordalor Muurverf Mat");
			// A row's delete control is the item numbered right after it.
			Do("tap " + (row.Number + 1));
			Assert.False(Screen.Shows("Tordalor Muurverf Mat"));
			Assert.True(Screen.Shows("Tordalor Grondlak"));
			// The delete reaches the service, which keeps only article 2001.
			Assert.Equal("2001", Data.Favourites["demo"].Single()["ArtNr"].ToString());
		}

		[Fact]
		public void AddToCartWithoutColourShowsTheError()
		{
			SignIn();
			OpenWallPaint();
			Do("tap Winkelwagen");
			// Adding with no picker set is refused by a single dialog and gives no banner.
			Do("tap ic_add_shopping_cart.png");
			Assert.Contains("Kies een kleur, een inhoud en een aantal.", Screen.Dialogs.Single());
			Do("answer ok");
			Assert.Empty(Screen.Banners);
		}

		[Fact]
		public void FavouriteWhenTheServiceRefusesTheChangeOrTheConnectionKeepsTheIcon()
		{
			SignIn();
			OpenWallPaint();
			// The service no longer knows the token: it answers 401 to the post.
			Data.Tokens.Clear();
			// The refused post leaves the icon as it was and shows one error dialog.
			Do("tap ic_unfavorite_big.png");
			Assert.NotNull(Screen.Find("ic_unfavorite_big.png"));
			Assert.Contains("Er is iets misgegaan.", Screen.Dialogs.Single());
			Do("answer ok");
			Api.StopAsync().Wait();
			// With the service stopped, tapping again still leaves the outline icon.
			Do("tap ic_unfavorite_big.png");
			Assert.NotNull(Screen.Find("ic_unfavorite_big.png"));
			Assert.Null(Screen.Find("ic_favorite_big.png"));
		}

		[Fact]
		public async System.Threading.Tasks.Task HomeRefreshedWithoutTheServiceShowsTheLoadError()
		{
			StartPhone();
			Do("tap Overslaan");
			// The home list's first refresh, with the service up, must end.
			var list = PullToRefresh("ListView");
			Assert.False(Phone.OnMain(() => list.IsRefreshing));
			await Api.StopAsync();
			// The refresh after the stop must show exactly one load error.
			PullToRefresh("ListView");
			Assert.Contains("Het laden is mislukt. Probeer het opnieuw.", Screen.Dialogs.Single());
		}
	}
}
