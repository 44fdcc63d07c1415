/*
 * Builds a flow-list cell showing an image bound to the item's Image property, cropped to fill the
 * cell.
 */
using DLToolkit.Forms.Controls;
using Xamarin.Forms;

namespace TORDALOR.Cells
{
    public class FlowCellImage : FlowViewCell
    {
        public FlowCellImage()
        {
            var image = new Image {Aspect = Aspect.AspectFill};

            image.SetBinding(Image.SourceProperty, "Image");

            // Height is half the main page's width when the cell is created; a 400-wide page gives
            // 200.
            HeightRequest = Application.Current.MainPage.Width/2;

            Content = image;
        }
    }
}
