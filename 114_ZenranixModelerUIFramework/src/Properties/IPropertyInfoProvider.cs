/*
 * Produces property info for the given localizable group name.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public interface IPropertyInfoProvider
    {
        IPropertyInfo ToPropertyInfo(LocalizableString groupName);
    }
}
