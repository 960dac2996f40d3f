/*
 * Categories for grouping properties, each with a localizable display description.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public enum PropertyCategory
    {
        [LocalizableDescription("Properties")]
        Default,
        [LocalizableDescription("Styling")]
        Styling
    }
}
