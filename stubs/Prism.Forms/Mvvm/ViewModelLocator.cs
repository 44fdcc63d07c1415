// Stands in for Prism.Forms (not the real library): AutowireViewModel="True" on a page gives it
// the view model registered for it, built with a navigation service bound to that page.
using System;
using System.Collections.Generic;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
	public static class ViewModelLocator
	{
		public static readonly BindableProperty AutowireViewModelProperty =
			BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false,
				propertyChanged: OnAutowireViewModelChanged);

		/// <summary>
		/// Page type → view model type, filled by RegisterTypeForNavigation.
		/// </summary>
		internal static readonly Dictionary<Type, Type> ViewModelTypes = new Dictionary<Type, Type>();

		// XamlC reads the attached property's type from this getter.
		public static bool GetAutowireViewModel(BindableObject bindable)
		{
			return (bool)bindable.GetValue(AutowireViewModelProperty);
		}

		static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if ((bool)newValue)
				Autowire((Page)bindable);
		}

		/// <summary>
		/// Sets the page's registered view model as its BindingContext; a page with none registered
		/// is left as it is.
		/// </summary>
		internal static void Autowire(Page page)
		{
			if (ViewModelTypes.TryGetValue(page.GetType(), out var viewModelType))
				page.BindingContext = PrismHooks.CreateViewModel(viewModelType, new PageNavigationService(page));
		}
	}
}
