/*
 * Frame with no padding; on iOS its shadow, outline and background are also cleared.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class CardView : Frame
    {

		public CardView()
		{
			this.Padding = 0;
			if (Device.RuntimePlatform != Device.iOS)
			{
				return;
			}

			HasShadow = false;
			OutlineColor = Color.Transparent;
			BackgroundColor = Color.Transparent;

		}
    }
}
