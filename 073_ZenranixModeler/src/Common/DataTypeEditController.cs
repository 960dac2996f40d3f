/*
 * Connects a DataTypeControl to a DataType property through the edit controller base class. The
 * control is created with the property's current value, and each change the user makes is written
 * back to the property. When the property changes from outside, the new value is pushed into the
 * control while the change handler is detached, so the update does not write itself back. Two
 * controllers are equal when their base state, folder and ordered kind list match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Controller implementation that manages the creation and updating of data type editor controls.
    /// </summary>
    public sealed class DataTypeEditController : NormalEditController<DataType>
    {
        /// <summary>
        /// Control associated with the edit controller.
        /// </summary>
        private DataTypeControl control;

        /// <summary>
        /// Local copy of the folder base, used for resolving the selected enumeration and entity.
        /// </summary>
        private readonly IFolder folderBase;

        /// <summary>
        /// Allowed data kinds.
        /// </summary>
        private readonly IList<DataTypeKind> allowedKinds;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public DataTypeEditController(IFolder folderBase, IEnumerable<DataTypeKind> allowedKinds)
            : base(true)
        {
            this.folderBase = folderBase;
            // ToList makes an own copy, so later changes to the caller's sequence do not affect
            // the control, and the order stays fixed for SequenceEqual.
            this.allowedKinds = allowedKinds.ToList();
        }

        protected override Control CreateEditControl()
        {
            control = new DataTypeControl();
            // Init runs before the handler is attached, so the events it raises while showing the
            // initial value do not write back to the property.
            control.Init(folderBase, Property.GetValue(), allowedKinds);
            control.DataTypeChanged += control_DataTypeChanged;
            return control;
        }

        private void control_DataTypeChanged()
        {
            // An incomplete selection stores DataType.Unknown, because that is what GetDataType
            // returns in that case.
            Property.SetValue(control.GetDataType());
            RaisePropertyValueChanged();
        }

        protected override void UpdateEditControl()
        {
            DataType currentControlValue = Property.GetValue();
            // The control is reset only when its value differs from the property's, which avoids
            // resetting a selection that is already correct.
            if (!control.GetDataType().Equals(currentControlValue))
            {
                // Detaching first stops the events raised by SetDataType from setting the property
                // again.
                control.DataTypeChanged -= control_DataTypeChanged;
                control.SetDataType(currentControlValue);
                control.DataTypeChanged += control_DataTypeChanged;
            }

            if (control.Enabled != Property.IsEditable)
            {
                control.Enabled = Property.IsEditable;
            }
        }

        private bool Equals(DataTypeEditController other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // The kind lists are compared in order, so the same kinds in a different order make
            // the controllers unequal.
            return base.Equals(other) && Equals(other.folderBase, folderBase) && other.allowedKinds.SequenceEqual(allowedKinds);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as DataTypeEditController);
        }

        public override int GetHashCode()
        {
            // Each part is multiplied by 397 and XORed with the next; for kinds [a, b] the list
            // part is ((0*397)^a)*397 ^ b, so the order of kinds changes the hash, just as it does
            // in Equals.
            return (((base.GetHashCode()*397) ^ (folderBase != null ? folderBase.GetHashCode() : 0))*397) ^
                   (allowedKinds != null ? allowedKinds.Aggregate(0, (hash, kind) => (hash*397) ^ kind.GetHashCode()) : 0);
        }

        public static bool operator ==(DataTypeEditController left, DataTypeEditController right)
        {
            // This calls the static object.Equals, which handles null or identical operands itself
            // and otherwise calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(DataTypeEditController left, DataTypeEditController right)
        {
            return !Equals(left, right);
        }
    }
}
