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
	public interface IVisualElementRenderer : IDisposable
	{
		VisualElement Element { get; }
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

	public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer() : base(Forms.Context) { }

		public TElement Element { get; private set; }
		VisualElement IVisualElementRenderer.Element => Element;
		AView IVisualElementRenderer.View => this;

		public void SetElement(TElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
				oldElement.PropertyChanged -= OnElementPropertyChanged;
			Element = element;
			if (element != null)
				element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
		}

		void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				RemoveAllViews();
				if (Element != null)
					Element.PropertyChanged -= OnElementPropertyChanged;
			}
			base.Dispose(disposing);
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		public TNativeView Control { get; private set; }

		protected void SetNativeControl(TNativeView control)
		{
			if (Control != null)
				RemoveView(Control);
			Control = control;
			AddView(control);
		}
	}

	/// <summary>A scroll view with one child, the container of the content.</summary>
	public class ScrollViewRenderer : NestedScrollView, IVisualElementRenderer
	{
		public ScrollViewRenderer() : base(Forms.Context) { }

		public VisualElement Element { get; private set; }
		AView IVisualElementRenderer.View => this;

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			Element = element;
			OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
		}

		protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
		{
			if (e.NewElement != null && ChildCount == 0)
				AddView(new global::Android.Widget.FrameLayout(Context));
		}
	}

	public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
	{
		protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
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
			if (e.NewElement == null)
				return;
			if (Control == null)
			{
				var control = new SwitchCompat(Context);
				control.CheckedChange += (s, a) => ((IElementController)Element).SetValueFromRenderer(Switch.IsToggledProperty, Control.Checked);
				SetNativeControl(control);
			}
			Control.Checked = Element.IsToggled;
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if (e.PropertyName == Switch.IsToggledProperty.PropertyName)
				Control.Checked = Element.IsToggled;
		}
	}
}
