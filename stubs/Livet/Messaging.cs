// Stand-in for Livet's messaging (Livet is not served by the package registry): only what
// DralaRia calls, written from its callers. Real Livet hands messages to XAML triggers; here a
// window subscribes to InteractionMessenger.Raised through DralaRia's Views/WindowMessages.cs.
using System;

namespace Livet.Messaging
{
    /// <summary>
    /// A message from a view model to its views, told apart by its key.
    /// </summary>
    public class InteractionMessage
    {
        public InteractionMessage(string messageKey)
        {
            MessageKey = messageKey;
        }

        public string MessageKey { get; }
    }

    public class InteractionMessageRaisedEventArgs : EventArgs
    {
        public InteractionMessageRaisedEventArgs(InteractionMessage message)
        {
            Message = message;
        }

        public InteractionMessage Message { get; }
    }

    /// <summary>
    /// Hands each raised message to every view that listens, on the raising thread.
    /// </summary>
    public class InteractionMessenger
    {
        public event EventHandler<InteractionMessageRaisedEventArgs> Raised;

        public void Raise(InteractionMessage message)
        {
            Raised?.Invoke(this, new InteractionMessageRaisedEventArgs(message));
        }
    }
}

namespace Livet.Messaging.Windows
{
    public enum WindowAction
    {
        Close,
        Maximize,
        Minimize,
        Normal,
    }

    /// <summary>
    /// Asks the listening window to close, maximize, minimize or restore itself.
    /// </summary>
    public class WindowActionMessage : InteractionMessage
    {
        public WindowActionMessage(WindowAction action, string messageKey) : base(messageKey)
        {
            Action = action;
        }

        public WindowAction Action { get; }
    }
}
