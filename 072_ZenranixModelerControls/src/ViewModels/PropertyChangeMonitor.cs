using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenranix.Modeler.Controls
{
    /// <summary>
    /// Runs an action whenever a named property of an object that notifies changes changes, and
    /// drops all those subscriptions at once (when the watching view model or control goes away).
    /// </summary>
    public class PropertyChangeMonitor
    {
        private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> subscriptions = new();

        public void AddPropertyEvent(INotifyPropertyChanged source, string propertyName, Action action)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // A null or empty name in the event means all properties changed.
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                    action();
            };
            source.PropertyChanged += handler;
            subscriptions.Add((source, handler));
        }

        public void ClearPropertyEvents()
        {
            foreach (var (source, handler) in subscriptions)
                source.PropertyChanged -= handler;
            subscriptions.Clear();
        }
    }
}
