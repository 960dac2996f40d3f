/*
 * Static event raised after a property edit succeeds, passing the edited element's undo provider
 * and the property.
 */
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public static class PropertyChangedNotifier
    {
        public static event System.Action<IUndoManagerProvider, IPropertyInfo> PropertyChanged;

        internal static void NotifyPropertyChanged(IUndoManagerProvider element, IPropertyInfo propertyInfo)
        {
            PropertyChanged?.Invoke(element, propertyInfo);
        }
    }
}
