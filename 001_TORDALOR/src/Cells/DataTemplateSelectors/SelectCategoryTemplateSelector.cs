using TORDALOR.Models;
using Xamarin.Forms;

namespace TORDALOR.Cells.DataTemplateSelectors
{
    /// <summary>
    /// Top categories (depth 1) show as image tiles, their subcategories as text rows.
    /// </summary>
    public class SelectCategoryTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TopCategoryTemplate { get; set; }
        public DataTemplate SubCategoryTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return ((Category)item).Depth == 1 ? TopCategoryTemplate : SubCategoryTemplate;
        }
    }
}
