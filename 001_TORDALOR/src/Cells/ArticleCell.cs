/*
 * Content view whose constructor builds its layout through the generated InitializeComponent call.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Cells
{
    public partial class ArticleCell : ContentView
    {
        public ArticleCell()
        {
            InitializeComponent();
        }
    }
}
