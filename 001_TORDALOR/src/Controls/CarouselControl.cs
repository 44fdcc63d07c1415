/*
 * Bindable holder for a promotions carousel, with no layout of its own. Source holds the Promotion
 * items and NavigateToArticle holds a command, and both default to null. ManualSwipe is a flag
 * that defaults to false. Swipe raises SwipeRight for any subscribers.
 */
using TORDALOR.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class CarouselControl : View
    {
        public static readonly BindableProperty SourceProperty =
          BindableProperty.Create(nameof(Source), typeof(ObservableCollection<Promotion>), typeof(CarouselControl), null);

        public static readonly BindableProperty ManualSwipeProperty =
          BindableProperty.Create(nameof(ManualSwipe), typeof(bool), typeof(CarouselControl), false);

        public static readonly BindableProperty NavigateToArticleProperty =
          BindableProperty.Create(nameof(NavigateToArticle), typeof(ICommand), typeof(CarouselControl), null);


        public event EventHandler SwipeRight;

        public void Swipe()
        {
            // The null-conditional call makes Swipe do nothing while nobody listens to SwipeRight.
            SwipeRight?.Invoke(this, EventArgs.Empty);
        }

        public bool ManualSwipe
        {
            get { return (bool)GetValue(ManualSwipeProperty); }
            set { SetValue(ManualSwipeProperty, value); }
        }

        public ICommand NavigateToArticle
        {
            get { return (ICommand)GetValue(NavigateToArticleProperty); }
            set { SetValue(NavigateToArticleProperty, value); }
        }

        public ObservableCollection<Promotion> Source
        {
            get { return (ObservableCollection<Promotion>)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public CarouselControl()
        {
        }
    }
}
