// Stand-in for the XamEffects package: Commands.Tap makes a tap on a view execute the command.
using System.Windows.Input;
using Xamarin.Forms;

namespace XamEffects
{
    public static class Commands
    {
        public static readonly BindableProperty TapProperty =
            BindableProperty.CreateAttached("Tap", typeof(ICommand), typeof(Commands), null,
                propertyChanged: OnTapChanged);

        // The recognizer this class added to a view, so it is the one updated or removed.
        private static readonly BindableProperty RecognizerProperty =
            BindableProperty.CreateAttached("Recognizer", typeof(TapGestureRecognizer), typeof(Commands), null);

        public static ICommand GetTap(BindableObject view)
        {
            return (ICommand)view.GetValue(TapProperty);
        }

        public static void SetTap(BindableObject view, ICommand value)
        {
            view.SetValue(TapProperty, value);
        }

        // Keeps one recognizer of ours on the view whose Command follows the attached value.
        private static void OnTapChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is View view))
            {
                return;
            }

            var recognizer = (TapGestureRecognizer)view.GetValue(RecognizerProperty);
            var command = newValue as ICommand;
            if (command == null)
            {
                if (recognizer != null)
                {
                    view.GestureRecognizers.Remove(recognizer);
                    view.ClearValue(RecognizerProperty);
                }
            }
            else if (recognizer == null)
            {
                recognizer = new TapGestureRecognizer { Command = command };
                view.GestureRecognizers.Add(recognizer);
                view.SetValue(RecognizerProperty, recognizer);
            }
            else
            {
                recognizer.Command = command;
            }
        }
    }
}
