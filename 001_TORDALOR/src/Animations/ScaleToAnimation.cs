using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TORDALOR.Animations
{
    public class ScaleToAnimation : AnimationBase
    {
        public double Scale { get; set; }

        public override Task Begin()
        {
            return Target.ScaleTo(Scale, Convert.ToUInt32(Duration));
        }
    }
}
