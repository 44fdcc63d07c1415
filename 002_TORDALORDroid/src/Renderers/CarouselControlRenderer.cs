using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Support.V4.App;
using Xamarin.Forms.Platform.Android;
using TORDALOR.Controls;
using TORDALOR.Droid.Infinite;
using TORDALOR.Models;

namespace TORDALOR.Droid.Renderers
{
    /// <summary>
    /// Shows the carousel's promotions in an InfiniteViewPager: one page per promotion between a copy of
    /// the last (first page) and a copy of the first (last page), so that the pager can wrap around.
    /// </summary>
    public class CarouselControlRenderer : ViewRenderer<CarouselControl, InfiniteViewPager>
    {
        /// <summary>
        /// The carousel shown last; its pages run its NavigateToArticle when tapped.
        /// </summary>
        public static CarouselControl CarouselControl;

        protected override void OnElementChanged(ElementChangedEventArgs<CarouselControl> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null || Element == null)
                return;

            CarouselControl = Element;
            var viewPager = new InfiniteViewPager(Context, Element);
            viewPager.Adapter = new InfiniteViewPagerAdapter(((FormsAppCompatActivity)Context).SupportFragmentManager);
            SetNativeControl(viewPager);
            Element.SwipeRight += Element_SwipeRight;
            UpdatePages();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // The view model replaces the whole collection, so a new Source rebuilds the pages.
            if (e.PropertyName == CarouselControl.SourceProperty.PropertyName)
                UpdatePages();
        }

        private void UpdatePages()
        {
            var pagerFragments = new LinkedList<Fragment>();
            var promotions = Element.Source;

            if (promotions != null && promotions.Count > 0)
            {
                pagerFragments.AddLast(NewPage(promotions[promotions.Count - 1]));
                foreach (var promotion in promotions)
                    pagerFragments.AddLast(NewPage(promotion));
                pagerFragments.AddLast(NewPage(promotions[0]));
            }

            var adapter = (InfiniteViewPagerAdapter)Control.Adapter;
            adapter.SetPagerFragments(pagerFragments);
            adapter.NotifyDataSetChanged();
            Control.SetCurrentItem(1, false);
        }

        private static TemplateFragment NewPage(Promotion promotion)
        {
            var fragment = new TemplateFragment();
            fragment.SetImageSource(promotion);
            return fragment;
        }

        private void Element_SwipeRight(object sender, EventArgs e)
        {
            Control.SetCurrentItem(Control.CurrentItem + 1, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
                Element.SwipeRight -= Element_SwipeRight;

            base.Dispose(disposing);
        }
    }
}
