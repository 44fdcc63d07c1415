/*
 * Drives the filter and the barcode scanner as a guest. Rows and Tags read the screen's list rows
 * and the tappable refinement tags, and the tests follow how facet counts, tags and results change
 * as facets are chosen and removed. The scanner tests toggle the torch and look up known and
 * unknown codes. In one case a second decode comes from the camera while the first lookup is still
 * running.
 */
using System.Linq;
using TORDALOR.ViewModels;
using TORDALOR.Views;
using TORDALOR.Views.Filter;
using Xunit;
using ZXing.Net.Mobile.Forms;

namespace TORDALOR.Tests
{
	/// <summary>Jobs 8 (filter) and 9 (scanner), as a guest.</summary>
	public class FilterScannerTests : AppTest
	{
		string[] Rows() => Screen.Items.Where(i => i.Kind == "row").Select(i => i.Text).ToArray();

		/// <summary>
		/// A tag reads "facet: value | ..."; only the part before the first " | " is kept.
		/// </summary>
		string[] Tags() => Screen.Items.Where(i => i.Kind == "tap").Select(i => i.Text.Split(" | ")[0]).ToArray();

		[Fact]
		public void FilterNarrowsByFacetsAndOpensAResult()
		{
			OpenAsGuest("Filter");
			Do("select Muurverf");
			Assert.IsType<FilterRefinementPage>(Screen.Page);
			Assert.Equal("Muurverf", Screen.Title);
			Assert.Equal(new[] { "Glansgraad", "Toepassing", "Kleur" }, Screen.Items.Where(i => i.Kind == "group").Select(i => i.Text));
			// Rows read "value | count": two articles are Mat and one is Hoogglans.
			Assert.Contains("Mat | 2", Rows());
			Assert.Contains("Hoogglans | 1", Rows());

			Do("select Mat");
			Assert.Equal(new[] { "Glansgraad: Mat" }, Tags());
			// Choosing Mat drops the Hoogglans row and recounts the rest within Mat.
			Assert.DoesNotContain("Hoogglans | 1", Rows());
			Assert.Contains("Binnen | 2", Rows());

			Do("select Buiten");
			Assert.Equal(new[] { "Glansgraad: Mat", "Toepassing: Buiten" }, Tags());
			// Tapping a tag removes that facet, so Hoogglans returns under Buiten alone.
			Do("tap Glansgraad: Mat");
			Assert.Equal(new[] { "Toepassing: Buiten" }, Tags());
			Assert.Contains("Hoogglans | 1", Rows());

			Do("tap Toon resultaten");
			Assert.IsType<FilterResultPage>(Screen.Page);
			// A result row carries the name in its second field; the brand prefix is dropped for
			// the check.
			Assert.Equal(new[] { "Afplaktape", "Gevelverf Zijdeglans", "Grondlak", "Hoogglanslak" },
				Rows().Select(r => r.Split(" | ")[1].Replace("Tordalor ", "")));
			Do("select Grondlak");
			Assert.IsType<ArticlePage>(Screen.Page);
			Assert.Equal("Tordalor Grondlak", Screen.Title);
		}

		[Fact]
		public void CategoryWithoutArticlesShowsTheEmptyResult()
		{
			// The service no longer holds the one Finess article.
			Data.Articles.RemoveAll(a => (string)a["CategoryId"] == "41");
			OpenAsGuest("Filter");
			Do("select Finess");
			Assert.IsType<FilterRefinementPage>(Screen.Page);
			// An empty category offers no facet groups or rows.
			Assert.DoesNotContain(Screen.Items, i => i.Kind == "group" || i.Kind == "row");
			Do("tap Toon resultaten");
			Assert.IsType<FilterResultPage>(Screen.Page);
			Assert.Empty(Rows());
			Assert.NotNull(Screen.Find("Geen artikelen gevonden"));
		}

		[Fact]
		public void ScanOpensTheArticleAndTheFlashTogglesTheTorch()
		{
			OpenAsGuest("Scanner");
			Assert.IsType<ScannerPage>(Screen.Page);
			Do("tap Flash");
			// The torch state shows in the camera item's text.
			Assert.Contains("torch on", Screen.Find("camera").Text);
			Do("tap Flash");
			Assert.DoesNotContain("torch on", Screen.Find("camera").Text);

			// The camera reports the code again once the lookup is done, before the article page is shown.
			var camera = (ZXingScannerView)Screen.Find("camera").Target;
			var scanner = (ScannerPageViewModel)Screen.Page.BindingContext;
			var again = true;
			// Fires once, when IsBusy falls back to false, and raises the same code from the
			// camera; the flag stops it from firing again.
			scanner.PropertyChanged += (s, e) =>
			{
				if (e.PropertyName != "IsBusy" || scanner.IsBusy || !again) return;
				again = false;
				camera.RaiseScanResult(new ZXing.Result("8712341001050", null, null, ZXing.BarcodeFormat.EAN_13));
			};
			Do("scan 8712341001050");
			Assert.IsType<ArticlePage>(Screen.Page);
			Assert.Equal("Tordalor Muurverf Mat", Screen.Title);

			Do("back");
			Assert.IsType<ScannerPage>(Screen.Page);
			Do("menu Home");
			// Leaving the scanner and opening it again must allow a second scan.
			Do("menu Scanner");
			Do("scan 8712342002001");
			Assert.Equal("Tordalor Hoogglanslak", Screen.Title);
		}

		[Fact]
		public void UnknownBarcodeShowsProductNotFound()
		{
			OpenAsGuest("Scanner");
			Do("scan 123");
			Assert.IsType<ScannerPage>(Screen.Page);
			Assert.Contains(Screen.Dialogs, d => d.Contains("Product niet gevonden"));
			Do("answer ok");
			Assert.Empty(Screen.Dialogs);
			// After the dialog is closed, the camera is scanning again.
			Assert.Contains("scanning: scan CODE", Screen.Find("camera").Text);
		}
	}
}
