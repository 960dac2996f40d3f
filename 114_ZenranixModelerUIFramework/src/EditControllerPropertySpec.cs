/*
 * Adapts an EditController<T> into a property spec. The constructor links the controller and the
 * spec, and kind and view state are delegated to the controller. The Eto control that the
 * controller creates carries the controller in its Tag. Later updates and commits look the
 * controller up from that Tag, so they reach the controller that built the control even when a
 * newer spec holds a different one.
 */
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    [OldStyle("Waarom eigenlijk?")]
    public class EditControllerPropertySpec<T> : PropertySpec<T>, IEditControllerPropertySpec
    {
        public EditControllerPropertySpec(LocalizableString name, EditController<T> editController) : base(name)
        {
            EditController = editController;
            editController.InitPropertySpec(this);
        }

        internal override bool StretchVertically => IsResizable;

        protected override PropertyKind Kind => EditController.Kind;

        protected override IPropertyViewState GetPropertyViewState()
        {
            return EditController.GetPropertyViewState();
        }

        protected override bool InnerEquals(PropertySpec<T> other)
        {
            var otherSpec = (EditControllerPropertySpec<T>) other;
            return otherSpec != null && Equals(otherSpec.EditController, EditController);
        }

        internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            EditController.InitEto(this);
            // Any value change reported by the controller makes the owning properties control
            // rebuild.
            EditController.PropertyValueChanged += propertiesControl.RebuildContents;
            var control = EditController.EtoEditControl;
            // Uses the name's OriginalValue rather than its localized text.
            control.ID = Name.OriginalValue;
            control.Tag = EditController;
            return control;
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl,
            FormElement oldElement)
        {
            // This spec is passed in as the source of fresh data for the controller that built the
            // reused control.
            GetOriginalEtoEditController(innerControl).EtoUpdate(this);
        }

        private static EditController<T> GetOriginalEtoEditController(Control innerControl)
        {
            return (EditController<T>)innerControl.Tag;
        }

        public EditController<T> EditController { get; private set; }

        internal override void CommitEdit()
        {
            // Commits through the controller stored on the inner control, the same lookup that
            // updates use.
            GetOriginalEtoEditController(GetInnerControl()).CommitEdit();
        }

        IEditController IEditControllerPropertySpec.EditController => EditController;
    }
}
