/*
 * Keeps a grid's control bar: its buttons plus one optional default button, held in an undo-aware
 * value. When the grid hides the bar, checking skips the bar's own rules and checks only the
 * default button. Otherwise it runs the base checks and also flags create buttons that share an
 * entity. ClearItems and RemoveChild keep the default button from pointing at a removed item, and
 * EnsureSearchButton puts a search button first when none exists.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SearchButtons;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars {
    [SelectableElement]
    [ModelClass("Forms", "GridControlBar", SdkName = "Pages$GridControlBar")]
    public sealed class GridControlBar : ControlBar<Grid>, IGridControlBar, IFormsElementContainer {
        /// <summary>
        /// Reads and writes of the default button go through this undo-aware wrapper; the
        /// constructor starts it as null.
        /// </summary>
        readonly UndoAware<ControlBarItem> _defaultButton;

        [UIContainer]
        public IGrid UIContainer => Container;

        IGrid IGridControlBar.Container => Container;

        internal override void Check(IProblems problems) {
            if (!Container.IsControlBarVisible) {
                DefaultButton?.Check(problems);
                return;
            }

            base.Check(problems);

            // Groups new buttons that have an entity by that entity and keeps the groups of two or
            // more. For example, two new buttons for the same entity give one CE0519 error placed
            // at both buttons.
            var buttonsWithDuplicateEntity = Items.OfType<GridNewButton>().Where(b => b.Entity != null).DuplicatesAsDictionary(b => b.Entity);

            foreach (var entry in buttonsWithDuplicateEntity)
                problems.AddError(ProblemDescriptions.CE0519__MORE_THAN_ONE_CREATE_BUTTON_FOR(entry.Key.TypeAndName())).AtMany(entry.Value);
        }

        public void ClearItems() {
            RemoveAll(_ => true);
            DefaultButton = null;
        }

        public override void RemoveChild(IFormsElement child) {
            base.RemoveChild(child);
            // If the removed child was the default button, the pointer is cleared so it does not
            // keep referring to a removed element.
            if (DefaultButton == child)
                DefaultButton = null;
        }

        [ModelProperty("DefaultButtonPointer", RetentionType.SessionOnly, SdkName = "defaultButton", StorageType = StorageType.Container, Optional = true)]
        public ControlBarItem DefaultButton {
            get => _defaultButton.Value;
            set => _defaultButton.Value = value;
        }

        public void EnsureSearchButton(string languageCode) {
            // Inserting at index 0 puts the search button first; any existing search button,
            // wherever it sits, stops the insert.
            if (!Items.Any(item => item is GridSearchButton))
                InsertItem(0, new GridSearchButton(this, languageCode));
        }

        public GridControlBar(Grid container) : base(container) {
            _defaultButton = new UndoAware<ControlBarItem>(this, null);
        }

        public override string GetHelpPageName() => "control-bar";
    }
}
