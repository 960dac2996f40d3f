/*
 * Builds a property's editing control by delegating to an EditController<T>, which owns the actual
 * WinForms control. On creation the controller is first initialised with this spec. It is then
 * hooked so that any value change rebuilds the whole properties control and afterwards revalidates
 * this spec, and it is stored in the control's Tag. Later updates, CanGrowVertically and
 * CommitEdit find the controller again through that Tag, so the Tag must keep holding it.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
    [OldStyle("Waarom eigenlijk?")]
    public class EditControllerPropertySpec<T> : PropertySpec<T>
    {
        public EditControllerPropertySpec(string name, EditController<T> editController) : base(name)
        {
            EditController = editController;
        }

        protected override bool InnerEquals(PropertySpec<T> other)
        {
            // An explicit cast yields null only for a null argument, and throws for a spec of
            // another type.
            var otherProp = (EditControllerPropertySpec<T>) other;
            return otherProp != null && Equals(otherProp.EditController, EditController);
        }

        internal override Control CreateInnerControl(IPropertiesControl propertiesControl)
        {
            EditController.Init(this);
            EditController.PropertyValueChanged += propertiesControl.RebuildContents; // forces a full refresh of the the editor, also visiblity changes, and changes in the model
            EditController.PropertyValueChanged += () => propertiesControl.UpdateControl(this); // refreshed the validation and then some
            var control = EditController.EditControl;
            control.Tag = EditController; // to support resizing.
            return control;
        }

        internal override void UpdateInnerControl(IPropertiesControl propertiesControl, Control innerControl)
        {
            // Uses the controller stored on the existing control, not this spec's own, and hands
            // it this spec's new settings.
            var originalController = GetOriginalEditController(innerControl);
            originalController.Update(this);
        }

        private static EditController<T> GetOriginalEditController(Control innerControl)
        {
            return (EditController<T>) innerControl.Tag;
        }

        public EditController<T> EditController { get; private set; }

        /// <summary>
        /// Reads the controller from FocusControl's Tag, so FocusControl must be the control
        /// returned by CreateInnerControl.
        /// </summary>
        internal override bool CanGrowVertically
        {
            get { return GetOriginalEditController(FocusControl).CanGrowVertically; }
        }

        internal override void CommitEdit()
        {
            GetOriginalEditController(FocusControl).CommitEdit();
        }
    }
}
