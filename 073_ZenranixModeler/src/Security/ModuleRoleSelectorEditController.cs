/*
 * Binds a ModuleRoleSelectorControl to an edited property holding module role identifiers. Each
 * user change is copied into the property, and property values are pushed back into the control.
 * CreateEditControl builds the control and subscribes to its changes. UpdateEditControl re-syncs
 * the control and detaches that subscription while it writes, so the push is not echoed back into
 * the property. Equality compares the base, the module and the height.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    public class ModuleRoleSelectorEditController : NormalEditController<IEnumerable<ModuleRoleIdentifier>>
    {
        private ModuleRoleSelectorControl control;
        private readonly IModule module;
        private readonly int height;
        private readonly bool editable;

        public ModuleRoleSelectorEditController(IModule module, int height, bool editable) : base(false)
        {
            this.module = module;
            this.height = height;
            this.editable = editable;
        }

        protected override Control CreateEditControl()
        {
            control = new ModuleRoleSelectorControl();
            // Passing null leaves every item unchecked at creation, and the property value is
            // applied later through UpdateEditControl.
            control.Init(module, null, editable);
            control.Height = height;
            control.SelectionChanged += control_SelectionChanged;
            return control;
        }

        private void control_SelectionChanged()
        {
            // Stores the control's read-only selection as the new property value, then notifies
            // listeners.
            Property.SetValue(control.Selection);
            RaisePropertyValueChanged();
        }

        protected override void UpdateEditControl()
        {
            // The comparison ignores order, so a value listing the same roles in another order
            // does not reset the control. SetSelection raises SelectionChanged, which would
            // otherwise write the value straight back into the property.
            var oldList = Property.GetValue().ToList();
            if (!oldList.UnorderedEquals(control.Selection))
            {
                control.SelectionChanged -= control_SelectionChanged;
                control.SetSelection(oldList);
                control.SelectionChanged += control_SelectionChanged;
            }
            if (control.Enabled != Property.IsEditable)
                control.Enabled = Property.IsEditable;
        }

        /// <summary>
        /// The editable flag is not part of equality or the hash code, so two controllers that
        /// differ only in it compare equal.
        /// </summary>
        public bool Equals(ModuleRoleSelectorEditController other)
        {
            if (other == null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            return base.Equals(other) && 
                Equals(other.module, module) && 
                other.height == height;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            
            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as ModuleRoleSelectorEditController);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the parts with the multiply-by-397 and xor pattern. Unchecked lets the
                // products wrap on overflow instead of throwing, and a null module contributes 0.
                return ((base.GetHashCode() * 397) ^ (module != null ? module.GetHashCode() : 0)) * 397 ^ height;
            }
        }

        public static bool operator ==(ModuleRoleSelectorEditController left, ModuleRoleSelectorEditController right)
        {
            // With two arguments this resolves to the static object.Equals, which handles nulls
            // and then calls the overridden Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(ModuleRoleSelectorEditController left, ModuleRoleSelectorEditController right)
        {
            return !Equals(left, right);
        }
    }
}
