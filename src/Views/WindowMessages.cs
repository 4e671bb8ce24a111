/*
 * Lets a window carry out the window actions its view model sends through Messenger. A change of
 * the Listen attached property hooks the window's DataContextChanged and Closed events and
 * subscribes one handler to the current DataContext's Messenger.Raised. Each WindowActionMessage
 * goes to Act on the window's own thread, and other messages are ignored.
 */
using System;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;

namespace DralaRia.Views
{
    /// <summary>
    /// Set WindowMessages.Listen="True" on a window to have it carry out on itself the
    /// WindowActionMessages that its DataContext's Messenger raises. The view models are shared
    /// singletons that outlive their windows, so the window stops listening when it closes.
    /// </summary>
    public static class WindowMessages
    {
        public static readonly DependencyProperty ListenProperty =
            DependencyProperty.RegisterAttached("Listen", typeof(bool), typeof(WindowMessages), new PropertyMetadata(false, OnListenChanged));

        public static bool GetListen(Window window)
        {
            return (bool)window.GetValue(ListenProperty);
        }

        public static void SetListen(Window window, bool value)
        {
            window.SetValue(ListenProperty, value);
        }

        private static void OnListenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (Window)d;
            // The view model subscribed to now, shared by the closures below so that each switch
            // detaches from the previous one first.
            ViewModel listened = null;
            EventHandler<InteractionMessageRaisedEventArgs> handler = (sender, args) =>
            {
                if (args.Message is WindowActionMessage message)
                {
                    // Messenger raises on the thread that called Raise, which need not be the
                    // window's UI thread; Invoke runs the action there and waits for it.
                    window.Dispatcher.Invoke(() => Act(window, message.Action));
                }
            };
            Action<ViewModel> listen = viewModel =>
            {
                if (listened != null)
                {
                    listened.Messenger.Raised -= handler;
                }
                listened = viewModel;
                if (listened != null)
                {
                    listened.Messenger.Raised += handler;
                }
            };
            // A DataContext that is not a ViewModel gives null, which only detaches.
            window.DataContextChanged += (sender, args) => listen(args.NewValue as ViewModel);
            // Detaching on close stops the longer-lived view model from holding and acting on the
            // closed window.
            window.Closed += (sender, args) => listen(null);
            listen(window.DataContext as ViewModel);
        }

        private static void Act(Window window, WindowAction action)
        {
            switch (action)
            {
                case WindowAction.Close:
                    window.Close();
                    break;
                case WindowAction.Maximize:
                    window.WindowState = WindowState.Maximized;
                    break;
                case WindowAction.Minimize:
                    window.WindowState = WindowState.Minimized;
                    break;
                case WindowAction.Normal:
                    window.WindowState = WindowState.Normal;
                    break;
            }
        }
    }
}
