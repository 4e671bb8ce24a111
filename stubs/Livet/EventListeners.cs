// Stand-in for Livet's PropertyChangedEventListener (Livet is not served by the package
// registry): only what DralaRia calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Livet.EventListeners
{
    /// <summary>
    /// Listens to a source's PropertyChanged and calls the handlers added for the property named
    /// in the event, through a collection initializer { { () => source.Prop, handler } }.
    /// Dispose detaches it.
    /// </summary>
    public class PropertyChangedEventListener : IDisposable, IEnumerable
    {
        private readonly INotifyPropertyChanged m_source;
        private readonly List<KeyValuePair<string, PropertyChangedEventHandler>> m_handlers
            = new List<KeyValuePair<string, PropertyChangedEventHandler>>();

        public PropertyChangedEventListener(INotifyPropertyChanged source)
        {
            m_source = source ?? throw new ArgumentNullException(nameof(source));
            m_source.PropertyChanged += OnPropertyChanged;
        }

        public void Add<T>(Expression<Func<T>> propertyExpression, PropertyChangedEventHandler handler)
        {
            lock (m_handlers)
            {
                m_handlers.Add(new KeyValuePair<string, PropertyChangedEventHandler>(NotificationObject.MemberName(propertyExpression), handler));
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            List<KeyValuePair<string, PropertyChangedEventHandler>> handlers;
            lock (m_handlers)
            {
                handlers = m_handlers.FindAll(h => h.Key == e.PropertyName);
            }
            foreach (var handler in handlers)
            {
                handler.Value(sender, e);
            }
        }

        public void Dispose()
        {
            m_source.PropertyChanged -= OnPropertyChanged;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_handlers.GetEnumerator();
        }
    }
}
