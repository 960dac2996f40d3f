/*
 * Base for edit forms that are bound to a single document object. The object is fixed at
 * construction and returned through the form interface. It also supplies the localized title,
 * which is "Edit " followed by its title-cased type and name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Common.Util;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Documents;

public abstract class DocumentObjectForm<TElement> : DefaultFormSpec, IDocumentObjectForm
    where TElement : IDocumentObject
{
    [NotNull]
    protected TElement Element { get; }

    public virtual bool ShowOnlyPropertiesPane => false;

    public override LocalizableString Title => Localizations.I18n("Edit {0}", StringUtil.TitleCase(Description.TypeAndName(Element)));

    [NotNull]
    public IDocumentObject GetDocumentObject()
    {
        return Element;
    }

    protected DocumentObjectForm([NotNull] TElement element)
    {
        Element = element;
    }
}
