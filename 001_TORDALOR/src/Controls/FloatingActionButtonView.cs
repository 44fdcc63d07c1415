/*
 * Bindable surface for a floating action button with four actions: door, opening, window and wall.
 * Each action is an ICommand that a binding can supply. Show and Hide are plain delegate
 * properties, not bindable ones, so whatever assigns them decides how the button appears and
 * disappears.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
namespace TORDALOR.Controls
{
    public class FloatingActionButtonView : View
    {
        #region Properties
        /// <summary>
        /// No default value is given, so each of the four commands stays null until it is bound or
        /// set.
        /// </summary>
        public static readonly BindableProperty DoorClickedProperty =
         BindableProperty.Create(nameof(DoorClicked), typeof(ICommand), typeof(FloatingActionButtonView));

        public static readonly BindableProperty OpeningClickedProperty =
         BindableProperty.Create(nameof(OpeningClicked), typeof(ICommand), typeof(FloatingActionButtonView));

        public static readonly BindableProperty WindowClickedProperty =
        BindableProperty.Create(nameof(WindowClicked), typeof(ICommand), typeof(FloatingActionButtonView));

        public static readonly BindableProperty WallClickedProperty =
          BindableProperty.Create(nameof(WallClicked), typeof(ICommand), typeof(FloatingActionButtonView));

        public ShowHideDelegate Show { get; set; }

        public ShowHideDelegate Hide { get; set; }

        public ICommand DoorClicked
        {
            get { return (ICommand)GetValue(DoorClickedProperty); }
            set { SetValue(DoorClickedProperty, value); }
        }

        public ICommand OpeningClicked
        {
            get { return (ICommand)GetValue(OpeningClickedProperty); }
            set { SetValue(OpeningClickedProperty, value); }
        }

        public ICommand WindowClicked
        {
            get { return (ICommand)GetValue(WindowClickedProperty); }
            set { SetValue(WindowClickedProperty, value); }
        }

        public ICommand WallClicked
        {
            get { return (ICommand)GetValue(WallClickedProperty); }
            set { SetValue(WallClickedProperty, value); }
        }
        #endregion


        /// <summary>
        /// A call without an argument passes true, so Hide() is the same as Hide(true), while
        /// Hide(false) passes false.
        /// </summary>
        public delegate void ShowHideDelegate(bool animate = true);
        public delegate void AttachToListViewDelegate(ListView listView);

        public FloatingActionButtonView()
        {
        }
    }
}
