/*
 * Shows one string in a fragment. NewInstance stores the string in the fragment's arguments
 * bundle, and OnCreate copies it into a field. OnCreateView then puts it in the layout's text view
 * over a bisque background.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Xamarin.Auth;
using Android.Graphics;

namespace TORDALOR.Droid
{
	public class ContentFragment : Android.Support.V4.App.Fragment
	{
		public ContentFragment ()
		{
		}

		public static ContentFragment NewInstance (string param1)
		{
			ContentFragment fragment = new ContentFragment();
			Bundle args = new Bundle ();
			// The value travels in the arguments bundle rather than a constructor parameter
			// because Android recreates fragments through the empty constructor and then restores
			// their arguments.
			args.PutString (ARG_PARAM1, param1);
			fragment.Arguments = args;
			return fragment;
		}

		private static string ARG_PARAM1 = "param1";

		private string _mParam1;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// Arguments is null if the fragment was built with the constructor instead of
			// NewInstance. The field then stays null and the text view shows nothing.
			if (Arguments != null) {
				_mParam1 = Arguments.GetString (ARG_PARAM1);
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflate the layout for this fragment
			View rootView = inflater.Inflate (Resource.Layout.FragmentContent, container, false);
			rootView.SetBackgroundColor (Color.Bisque);
			TextView text = (TextView)rootView.FindViewById (Resource.Id.Text1);
			text.Text = _mParam1;
			return rootView;
		}

		public string GetmParam1()
		{
			return _mParam1;
		}
	}
}
