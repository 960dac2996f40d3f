/*
 * Adds an export-level choice to the document form and, on commit, raises an undo-aware structure
 * change when the level differs from the one captured at construction.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View
{
    public abstract class DocumentWithExportLevelForm<T> : DocumentModalForm<T>
        where T : class, IDocument, IHasExportLevel
    {
        private readonly Projects.ExportLevel oldExportLevel;

        protected DocumentWithExportLevelForm(T element)
            : base(element)
        {
            // Snapshot taken before any edit, so BeforeCommit can detect a change even though the
            // radio buttons write straight to Element.
            oldExportLevel = Element.ExportLevel;
        }

        protected void CollectExportLevelControls(IGroup grp)
        {
            // The radio buttons are added only when the module's own export level is Hidden;
            // otherwise the group is left unchanged.
            if (this.Element.GetModule().ModuleSettings.ExportLevel ==
                Projects.ModuleExportLevel.Hidden)
            {
                grp.AddRadioButtonsEnum<Projects.ExportLevel>(
                    "Export level")
                    .Get(() => Element.ExportLevel)
                    .Set(v => Element.ExportLevel = v);
            }
        }

        public override bool BeforeCommit()
        {
            // A veto from the base stops the commit before any change event is raised.
            if (!base.BeforeCommit())
            {
                return false;
            }

            if (Element.ExportLevel != oldExportLevel)
            {
                ExportLevelUtil.RaiseUndoAwareStructureChanged(Element);
            }

            return true;
        }
    }
}
