using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TORDALOR.Animations
{
    /// <summary>
    /// Scales Target to Scale; Duration is in milliseconds.
    /// </summary>
    public class ScaleToAnimation
    {
        public VisualElement Target { get; set; }
        public string Duration { get; set; }
        public double Scale { get; set; }

        public Task Begin()
        {
            return Target.ScaleTo(Scale, Convert.ToUInt32(Duration));
        }
    }
}
