/*
 * Entry subclass that adds no behavior or styling of its own.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class FloatingEntry : Entry
    {
        public FloatingEntry()
        {
           
        }
    }
}
