/*
 * Code-behind for a compiled XAML page based on DetailPage that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;
using TORDALOR.Views.Base;
using TORDALOR.Resx;

namespace TORDALOR.Views.PaintCalculator
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PaintCalculatorPage : DetailPage
	{
		public PaintCalculatorPage()
		{
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();       
        }
	}
}
