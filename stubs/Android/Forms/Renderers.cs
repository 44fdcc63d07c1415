// Stands in for the renderer bases of Xamarin.Forms.Platform.Android (+ AppCompat): a renderer is an Android
// view group that holds the native control of one Forms element; the base OnElementChanged makes the control
// where Android's does (ScrollView, WebView, Switch). Also ColorExtensions.ToAndroid.
using System;
using System.ComponentModel;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>
	/// Renderer bases that each host one Forms element's native Android control: SetElement
	/// subscribes to the element's property changes and calls OnElementChanged, where a subclass
	/// builds its control and passes it to SetNativeControl, which swaps it in as the only tracked
	/// child view; Dispose removes the views and unsubscribes.
	/// </summary>
	public interface IVisualElementRenderer : IDisposable
	{
		AView View { get; }
		void SetElement(VisualElement element);
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
	{
		public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
	}

	public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IVisualElementRenderer where TView : View where TNativeView : AView
	{
		protected ViewRenderer() : base(Forms.Context) { }

		public TView Element { get; private set; }
		public TNativeView Control { get; private set; }
		AView IVisualElementRenderer.View => this;

		/// <summary>Each renderer gets one element, once.</summary>
		void IVisualElementRenderer.SetElement(VisualElement element)
		{
			Element = (TView)element;
			Element.PropertyChanged += OnElementPropertyChanged;
			// Unlike Xamarin.Forms, which passes the previous element as OldElement and
			// unsubscribes from it, OldElement here is always null.
			OnElementChanged(new ElementChangedEventArgs<TView>(null, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

		protected void SetNativeControl(TNativeView control)
		{
			if (Control != null)
				RemoveView(Control);
			Control = control;
			AddView(control);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				RemoveAllViews();
				Element.PropertyChanged -= OnElementPropertyChanged;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>A scroll view with one child, the container of the content.</summary>
	public class ScrollViewRenderer : NestedScrollView, IVisualElementRenderer
	{
		public ScrollViewRenderer() : base(Forms.Context) { }

		public VisualElement Element { get; private set; }
		AView IVisualElementRenderer.View => this;

		void IVisualElementRenderer.SetElement(VisualElement element)
		{
			Element = element;
			OnElementChanged(new VisualElementChangedEventArgs(null, element));
		}

		protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
		{
			AddView(new global::Android.Widget.FrameLayout(Context));
		}
	}

	public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
	{
		protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
		{
			base.OnElementChanged(e);
			SetNativeControl(new global::Android.Webkit.WebView(Context));
		}
	}

	public static class ColorExtensions
	{
		public static global::Android.Graphics.Color ToAndroid(this Color self)
		{
			return new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
		}
	}
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
	/// <summary>A SwitchCompat that follows the switch's IsToggled, and sets it when tapped.</summary>
	public class SwitchRenderer : ViewRenderer<Switch, SwitchCompat>
	{
		protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
		{
			base.OnElementChanged(e);
			var control = new SwitchCompat(Context) { Checked = Element.IsToggled };
			control.CheckedChange += (s, a) => ((IElementController)Element).SetValueFromRenderer(Switch.IsToggledProperty, Control.Checked);
			SetNativeControl(control);
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if (e.PropertyName == Switch.IsToggledProperty.PropertyName)
				Control.Checked = Element.IsToggled;
		}
	}
}
