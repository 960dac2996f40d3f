/*
 * Binds a DataType property to a DataTypeEtoControl editor. CreateEtoEditControl builds the
 * control from the folder, the property's current value and the allowed kinds. User edits flow
 * through OnDataTypeChanged into the property, and UpdateEtoEditControl pushes property changes
 * and editability back into the control. Equality and hashing compare the base state, the folder
 * and the allowed kinds in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common.DataTypes
{
    public sealed class DataTypeEditController : NormalEditController<DataType>
    {
        private readonly IFolder folderBase;
        private readonly IList<DataTypeKind> allowedKinds;
        private DataTypeEtoControl control;

        public DataTypeEditController(IFolder folderBase, IEnumerable<DataTypeKind> allowedKinds) : base(true)
        {
            this.folderBase = folderBase;
            // ToList reads the sequence once, so hashing and equality below work on a fixed list
            // and never enumerate the caller's sequence again.
            this.allowedKinds = allowedKinds.ToList();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as DataTypeEditController);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The kinds fold depends on order: kinds [a, b] give (0 * 397 ^ a) * 397 ^ b, that
                // is a * 397 ^ b. This matches the order-sensitive SequenceEqual in Equals.
                return (base.GetHashCode() * 397 ^ (folderBase != null ? folderBase.GetHashCode() : 0)) * 397 ^ (allowedKinds != null ? allowedKinds.Aggregate(0, (hash, kind) => (hash*397) ^ kind.GetHashCode()) : 0);
            }
        }

        public static bool operator ==(DataTypeEditController left, DataTypeEditController right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(DataTypeEditController left, DataTypeEditController right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Works only after CreateEtoEditControl has run, because control is null until then.
        /// </summary>
        public bool IsValid(ref string reason)
        {
            return control.IsValid(ref reason);
        }

        protected override Eto.Forms.Control CreateEtoEditControl()
        {
            control = new DataTypeEtoControl();
            control.Init(folderBase, Property.GetValue(), allowedKinds);
            control.DataTypeChanged += OnDataTypeChanged;
            return control;
        }

        protected override void UpdateEtoEditControl()
        {
            var newValue = Property.GetValue();
            if (!control.GetDataType().Equals(newValue))
            {
                // The handler is detached while setting the value, so this update from the
                // property does not fire OnDataTypeChanged and write the same value back as if it
                // were a user edit.
                control.DataTypeChanged -= OnDataTypeChanged;
                control.SetDataType(newValue);
                control.DataTypeChanged += OnDataTypeChanged;
            }
            if (control.Enabled != Property.IsEditable) control.Enabled = Property.IsEditable;
        }

        private bool Equals(DataTypeEditController other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return base.Equals(other) && Equals(other.folderBase, folderBase) &&
                   other.allowedKinds.SequenceEqual(allowedKinds);
        }

        private void OnDataTypeChanged()
        {
            Property.SetValue(control.GetDataType());
            RaisePropertyValueChanged();
        }
    }
}
