using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace TORDALOR.Behavior
{
    /// <summary>
    /// Runs Command with CommandParameter whenever the event named EventName fires on the element
    /// it is attached to. It attaches to pages as well as views, so Appearing and Disappearing work.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private EventInfo _eventInfo;
        private Delegate _eventHandler;

        public string EventName { get; set; }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter { get; set; }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);

            // A behavior does not inherit the binding context, so it follows the element's.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;

            _eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            _eventHandler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent))
                                                          .CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(bindable, _eventHandler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            _eventInfo.RemoveEventHandler(bindable, _eventHandler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = ((BindableObject)sender).BindingContext;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
