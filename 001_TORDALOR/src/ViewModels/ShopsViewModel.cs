/*
 * Adds no members or behaviour beyond what BaseViewModel provides.
 */
using TORDALOR.ViewModels.Base;

namespace TORDALOR.ViewModels
{
    public class ShopsViewModel : BaseViewModel
    {
        public ShopsViewModel()
        {
        }
    }
}
