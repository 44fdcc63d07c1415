// Stand-in for ZXing.Net.Mobile.Forms' ZXingDefaultOverlay: the layer over the scanner view with a
// text at the top, a text at the bottom and a flash button (shown while ShowFlashButton) whose
// click runs FlashCommand.
using System.Windows.Input;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingDefaultOverlay : Grid
    {
        public static readonly BindableProperty TopTextProperty = BindableProperty.Create(
            nameof(TopText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public static readonly BindableProperty BottomTextProperty = BindableProperty.Create(
            nameof(BottomText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public static readonly BindableProperty ShowFlashButtonProperty = BindableProperty.Create(
            nameof(ShowFlashButton), typeof(bool), typeof(ZXingDefaultOverlay), false);

        public static readonly BindableProperty FlashCommandProperty = BindableProperty.Create(
            nameof(FlashCommand), typeof(ICommand), typeof(ZXingDefaultOverlay), null);

        public ZXingDefaultOverlay()
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var top = new Label { HorizontalTextAlignment = TextAlignment.Center };
            top.SetBinding(Label.TextProperty, new Binding(nameof(TopText), source: this));
            Children.Add(top, 0, 0);

            var flash = new Button { Text = "Flash", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            flash.SetBinding(Button.CommandProperty, new Binding(nameof(FlashCommand), source: this));
            flash.SetBinding(IsVisibleProperty, new Binding(nameof(ShowFlashButton), source: this));
            Children.Add(flash, 0, 0);

            var bottom = new Label { HorizontalTextAlignment = TextAlignment.Center };
            bottom.SetBinding(Label.TextProperty, new Binding(nameof(BottomText), source: this));
            Children.Add(bottom, 0, 2);
        }

        public string TopText
        {
            get => (string)GetValue(TopTextProperty);
            set => SetValue(TopTextProperty, value);
        }

        public string BottomText
        {
            get => (string)GetValue(BottomTextProperty);
            set => SetValue(BottomTextProperty, value);
        }

        public bool ShowFlashButton
        {
            get => (bool)GetValue(ShowFlashButtonProperty);
            set => SetValue(ShowFlashButtonProperty, value);
        }

        public ICommand FlashCommand
        {
            get => (ICommand)GetValue(FlashCommandProperty);
            set => SetValue(FlashCommandProperty, value);
        }
    }
}
