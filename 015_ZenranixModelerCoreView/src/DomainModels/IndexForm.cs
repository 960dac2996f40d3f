/*
 * Edits the attributes of an index in one resizable grid and refuses OK while the index has no
 * attributes. CollectControls builds the grid, and InitMemberAccessesGrid sets up its columns and
 * tool buttons. The "Change Attributes" button opens the legacy edit-index form inside an undo
 * step. OK runs TryValidateInput before the base OK handling. When the index is not editable, the
 * grid has no tool buttons, its Ascending column cannot be edited, and the only button is a close
 * button.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.LegacyForms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.DIContainer;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class IndexForm : DocumentObjectForm<Index>
    {
        /// <summary>
        /// Chooses the undo description ("add" or "edit" index attributes) and is passed on to the
        /// legacy edit-index form.
        /// </summary>
        private readonly bool isNew;

        public IndexForm(Index index, bool isNew)
            : base(index)
        {
            this.isNew = isNew;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            CollectAttributeControls(grp);
        }

        private void CollectAttributeControls(IGroup page)
        {
            page
                .AddGroupBox("Index Attributes")
                .AddGrid("Attributes", () => Element.IndexedAttributes, InitMemberAccessesGrid, 200)
                .Resizable();
        }

        /// <summary>
        /// The add-many and delete tool buttons exist only for an editable index, and the Ascending
        /// check box is editable under the same condition.
        /// </summary>
        private void InitMemberAccessesGrid(IEtoGridConfig<IndexedAttribute> config)
        {
            if (Element.Editable)
            {
                config
                    .AddToolAddManyButton(AddIndexAttributes)
                    .Image(EtoIcons.Edit)
                    .Caption("Change Attributes");
                config.AddToolDeleteButton(Element.RemoveIndexedAttribute);
            }
            config.AddTextColumn("Attribute", 56, a => a.Attribute.Name).Sortable();
            config.AddCheckBoxColumn("Ascending", 44, a => a.Ascending)
                .Set((attr, asc) => attr.Ascending = asc)
                .Editable(_ => Element.Editable)
                .Sortable();
        }

        /// <summary>
        /// Runs the legacy edit-index dialog inside UndoManager.Do, so its changes to the index
        /// become one undo step. Afterwards it returns the index's whole current attribute list,
        /// whatever the dialog returned.
        /// </summary>
        private IEnumerable<IndexedAttribute> AddIndexAttributes()
        {
            Index index = Element;
            ILegacyFormFactory legacyFormFactory = ServiceLocator.Resolve<ILegacyFormFactory>();
            UndoManager.Do(index, isNew ? "add index attributes" : "edit index attributes", () => legacyFormFactory.CreateEditIndexForm(index, isNew).ShowDialog());
            return index.IndexedAttributes;
        }

        /// <summary>
        /// A read-only index gets a single Close button in place of the base buttons.
        /// </summary>
        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            if (!Element.Editable)
                return new CloseButton().Singleton(); // its caption is "Close"

            return base.GetButtons(form);
        }

        /// <summary>
        /// The base OK handling runs only when validation passes. Otherwise a non-empty message is
        /// shown as info and false is returned.
        /// </summary>
        public override bool OnOKPressed()
        {
            string resultMessage;
            if (TryValidateInput(out resultMessage))
            {
                return base.OnOKPressed();
            }

            if (!string.IsNullOrEmpty(resultMessage))
            {
                Dialogs.Info(resultMessage);
            }

            return false;
        }

        /// <summary>
        /// Sets errorMessage to an empty string on success. The only failure case is an index with
        /// zero indexed attributes.
        /// </summary>
        internal bool TryValidateInput(out string errorMessage)
        {
            errorMessage = string.Empty;

            if (Element.IndexedAttributes.Count == 0)
            {
                errorMessage = Resources.IndexNotEmptyValidationMessage;
                return false;
            }

            return true;
        }
    }
}
