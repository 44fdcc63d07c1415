using Xamarin.Forms;

namespace TORDALOR.Cells.DataTemplateSelectors
{
    /// <summary>
    /// Every row of the paint calculator gets the template of the platform it runs on.
    /// </summary>
    public class PaintCalculatorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AndroidTemplate { get; set; }
        public DataTemplate IosTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return Device.RuntimePlatform == Device.iOS ? IosTemplate : AndroidTemplate;
        }
    }
}
