// Stand-in for DLToolkit.Forms.Controls' FlowViewCell: the base of a FlowListView cell made in
// code (a ContentView; FlowListView gives it its item as BindingContext).
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowViewCell : ContentView
    {
    }
}
