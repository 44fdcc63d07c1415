using System.Threading.Tasks;
using Xamarin.Forms;

namespace TORDALOR.Animations
{
    /// <summary>
    /// An animation of one element; Duration is in milliseconds.
    /// </summary>
    public abstract class AnimationBase
    {
        public VisualElement Target { get; set; }
        public string Duration { get; set; }

        public abstract Task Begin();
    }
}
