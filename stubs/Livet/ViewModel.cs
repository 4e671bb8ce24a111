// Stand-in for Livet's ViewModel and its CompositeDisposable (Livet is not served by the package
// registry): only what DralaRia calls, written from its callers.
using System;
using System.Collections.Generic;
using Livet.Messaging;

namespace Livet
{
    /// <summary>
    /// A view model: its Messenger carries messages to the views, and what is added to its
    /// CompositeDisposable is disposed with it.
    /// </summary>
    public class ViewModel : NotificationObject, IDisposable
    {
        public CompositeDisposable CompositeDisposable { get; } = new CompositeDisposable();

        public InteractionMessenger Messenger { get; } = new InteractionMessenger();

        public void Dispose()
        {
            CompositeDisposable.Dispose();
        }
    }

    /// <summary>
    /// A list of IDisposable that disposes every item, last added first, when it is disposed.
    /// </summary>
    public class CompositeDisposable : List<IDisposable>, IDisposable
    {
        public void Dispose()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                this[i].Dispose();
            }
            Clear();
        }
    }
}
