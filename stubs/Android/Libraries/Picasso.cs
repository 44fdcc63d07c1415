// Stands in for Square.Picasso (not served by any registry here): loads an image from its address over HTTP
// into an ImageView, with the placeholder drawable shown meanwhile and the error drawable if it fails.
using System;
using System.Net.Http;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Square.Picasso
{
	public class Picasso
	{
		static readonly Picasso Instance = new Picasso();
		static readonly HttpClient Http = new HttpClient();

		public static Picasso With(Context context)
		{
			return Instance;
		}

		public RequestCreator Load(string path)
		{
			return new RequestCreator(path);
		}

		internal static async void Fetch(string path, ImageView target, int errorResId)
		{
			try
			{
				await Http.GetByteArrayAsync(path);
				target.SetImageBitmap(new Bitmap(path));
			}
			catch (Exception)
			{
				target.SetImageResource(errorResId);
			}
		}
	}

	public class RequestCreator
	{
		readonly string _path;
		int _placeholder, _error;

		internal RequestCreator(string path)
		{
			_path = path;
		}

		public RequestCreator Placeholder(int placeholderResId)
		{
			_placeholder = placeholderResId;
			return this;
		}

		public RequestCreator Error(int errorResId)
		{
			_error = errorResId;
			return this;
		}

		/// <summary>With no address only the placeholder shows, as Picasso does.</summary>
		public void Into(ImageView target)
		{
			target.SetImageResource(_placeholder);
			if (_path != null)
				Picasso.Fetch(_path, target, _error);
		}
	}
}
