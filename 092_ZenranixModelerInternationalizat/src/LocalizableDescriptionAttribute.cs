/*
 * A description attribute that passes the plain text to the base class and also translates it at
 * construction, using the context when one is given.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Internationalization;

public class LocalizableDescriptionAttribute : DescriptionAttribute
{
    public LocalizableString LocalizedDescription { get; }

    public LocalizableDescriptionAttribute(string description, string? context = null) : base(description)
    {
        LocalizedDescription = context == null ? description.I18n() : description.I18nWithContext(context);
    }
}
