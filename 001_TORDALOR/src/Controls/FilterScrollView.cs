/*
 * Shows the active search refinements as a horizontal row of removable chips. Each time Filters is
 * assigned, FillScrollView rebuilds the row from scratch. On iOS each refinement becomes a
 * bordered button with a clear icon. On other platforms it becomes a colored stack holding a
 * label, the same icon and a tap recognizer. Both kinds carry their Refinement as BindingContext
 * and pass themselves to DeleteFilter.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using TORDALOR.Models.Queries;
using TORDALOR.Constants;

namespace TORDALOR.Controls
{
    public class FilterScrollView : MyScrollView
    {
        /// <summary>
        /// The change callback fires only when a new collection is assigned, not when items are
        /// added to or removed from the current one, so the row refreshes only on replacement.
        /// </summary>
        public static readonly BindableProperty FiltersProperty =
            BindableProperty.Create(nameof(Filters), typeof(ObservableCollection<Refinement>),
                                    typeof(FilterScrollView), new ObservableCollection<Refinement>(), BindingMode.TwoWay,
                                    null, FillScrollView);
        public static readonly BindableProperty DeleteFilterProperty =
    BindableProperty.Create(nameof(DeleteFilter), typeof(ICommand),
                            typeof(FilterScrollView), null, BindingMode.TwoWay);

        public ObservableCollection<Refinement> Filters
        {
            get
            {
                return (ObservableCollection<Refinement>)GetValue(FiltersProperty);
            }
            set
            { SetValue(FiltersProperty, value); }
        }

        public ICommand DeleteFilter
        {
            get { return (ICommand)GetValue(DeleteFilterProperty); }
            set { SetValue(DeleteFilterProperty, value); }
        }

        private static void FillScrollView(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as FilterScrollView;
            // Also returns when the bindable is not a FilterScrollView, since the cast then yields
            // null.
            if(control?.Filters == null)
            {
                return;
            }
            // The control is hidden while the row is rebuilt and shown again only after a
            // refinement has been processed, so an empty collection leaves it hidden.
            control.IsVisible = false;
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10, 5, 0, 5),
                Spacing = 10
            };
            foreach (var filter in control.Filters)
            {
                try
                {
                    // Each chip shows the refinement's name and only its first value; for example,
                    // Name "Color" with Values [Red, Blue] reads "Color: Red".
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        //button for iOS
                        var button = new Button
                        {
                            
                            Text = $"{filter.Name}: {filter.Values[0]} ",
                            Image = new FileImageSource { File = "ic_clear.png" },
                            Opacity = 0.8,
                            BorderWidth = 1,
                            BorderColor = Color.FromHex("#007aff"),
                            BindingContext = filter
                        };
                        button.Clicked += (sender, args) =>
                        {
                            // The command receives the button itself, which carries the refinement
                            // as its BindingContext.
                            control.DeleteFilter.Execute(button);
                        };
                        stackLayout.Children.Add(button);
                    }
                    else
                    {
                        //stacklayout for android/wp
                        var horizontalstack = new StackLayout
                        {
                            BackgroundColor = Color.FromHex(ThemeConstants.PrimaryColor),
                            Padding = new Thickness(5, 2, 2, 2),
                            Orientation = StackOrientation.Horizontal,
                            BindingContext = filter
                        };
                        horizontalstack.Children.Add(new Label
                        {
                            Text = $"{filter.Name}: {filter.Values[0]}",
                            TextColor = Color.FromHex(ThemeConstants.TextColor),
                            VerticalTextAlignment = TextAlignment.Center
                        });
                        horizontalstack.Children.Add(new Image
                        {
                            Source = "ic_clear.png"
                        });
                        // A StackLayout has no click event, so a tap recognizer on it runs the
                        // same delete command with the stack as parameter.
                        var recognizer = new TapGestureRecognizer();
                        recognizer.Tapped += (object s, EventArgs e) =>
                        {
                            control.DeleteFilter.Execute(horizontalstack);
                        };
                        horizontalstack.GestureRecognizers.Add(recognizer);
                        stackLayout.Children.Add(horizontalstack);
                    }
                   
                    control.Content = stackLayout;

                }
                catch(Exception)
                {

                }
                control.IsVisible = true;

            }


        }


    }
}
