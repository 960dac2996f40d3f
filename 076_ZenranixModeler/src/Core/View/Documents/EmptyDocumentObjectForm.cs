using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

// ReSharper disable AnnotateCanBeNullParameter

namespace Zenranix.Modeler.Core.View.Documents;

/// <summary>
/// Form with no controls, for document objects with nothing editable beyond what the base form
/// shows.
/// </summary>
public class EmptyDocumentObjectForm<T> : DocumentObjectForm<T> where T : IDocumentObject
{
    protected EmptyDocumentObjectForm(T obj) : base(obj)
    {
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        // The form is empty by default.
    }
}
