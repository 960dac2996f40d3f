/*
 * Edit form for named documents with a read-only name, editable documentation and an export-level
 * choice. The choice appears only when the module uses export levels and the document supports
 * them. Confirming raises a structure change when the export level differs from its starting
 * value.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Documents;

public class NamedDocumentForm<T> (T document) : DocumentObjectForm<T>(document)
    where T : NamedDocument
{
    protected readonly T document = document;
    /// <summary>
    /// Captured when the form is constructed, before any edits, so OK can compare against it.
    /// </summary>
    private readonly ExportLevel oldExportLevel = document.ExportLevel;

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        var commonGroup = grp.AddGroupBox("Common");
        commonGroup.AddTextBox("Name", null, true).Get(() => Element.Name);
        if (document.GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.ExportLevel && document is IHasExportLevel)
        {
            commonGroup.AddRadioButtonsEnum<ExportLevel>("Export level")
                .Get(() => Element.ExportLevel)
                .Set(v => Element.ExportLevel = v);
        }
        commonGroup.AddMultilineTextBox("Documentation", 5, null, false, true)
            .Get(() => Element.Documentation).Set(v => Element.Documentation = v);
    }

    public override bool OnOKPressed()
    {         
        if (!base.OnOKPressed())
            return false;
        // Runs only after the base OK handling succeeds; an unchanged level, or a document without
        // export levels, raises nothing.
        if (Element is IHasExportLevel exportLevelDocument && Element.ExportLevel != this.oldExportLevel)
        {
            ExportLevelUtil.RaiseUndoAwareStructureChanged(exportLevelDocument);
        }
        return true;
    }
}
