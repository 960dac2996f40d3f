/*
 * Edits a collection of module role identifiers through a checkbox list with a select-all option,
 * listing the module's roles in ModuleRolesSorted order. CreateEtoEditControl must run before the
 * update and selection handlers, which both use the control field. User changes flow into
 * Property, and property changes flow back into the checkboxes without echoing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    public class ModuleRoleSelectorEditController : NormalEditController<IEnumerable<ModuleRoleIdentifier>>
    {
        private readonly IModule module;
        private readonly int height;
        private readonly bool editable;
        /// <summary>
        /// Set in CreateEtoEditControl and null until then.
        /// </summary>
        private CheckBoxListWithSelectAll<ModuleRoleIdentifier> control;

        public ModuleRoleSelectorEditController(IModule module, int height, bool editable) : base(false)
        {
            this.module = module;
            this.height = height;
            this.editable = editable;
        }

        public override PropertyKind Kind => PropertyKind.Control;
        protected override Control CreateEtoEditControl()
        {
            // Each role becomes an identifier built from the module's identifier and the role
            // name; items are keyed by FullName and shown by Name.
            var items = module.ModuleSecurity.ModuleRolesSorted.Select(role => new ModuleRoleIdentifier(module.Identifier, role.Name));
            control = new CheckBoxListWithSelectAll<ModuleRoleIdentifier>
            {
                Enabled = editable,
                Height = height,
                ItemKeyBinding = Binding.Property<ModuleRoleIdentifier, string>(m => m.FullName),
                ItemTextBinding = Binding.Property<ModuleRoleIdentifier, string>(m => m.Name),
                Items = items
            };
            control.SelectionChanged += OnSelectionChanged;
            return control;
        }

        protected override void UpdateEtoEditControl()
        {
            var roleIdText = Property.GetValue().ToList();
            // Compared without regard to order, so a selection that holds the same roles in a
            // different order is not pushed back into the control.
            if (!EnumerableUtil.UnorderedEquals(roleIdText, control.SelectedItems))
            {
                // The handler is detached while setting, so this programmatic change is not
                // written back to Property or raised as a user edit.
                control.SelectionChanged -= OnSelectionChanged;
                control.SelectedItems = roleIdText;
                control.SelectionChanged += OnSelectionChanged;
            }

            // From the first update on, Property.IsEditable overrides the editable flag passed to
            // the constructor.
            if (control.Enabled != Property.IsEditable)
                control.Enabled = Property.IsEditable;
        }
        
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            var roleIds = control.SelectedItems;
            // The property is set before the change is raised, so listeners read the new
            // selection.
            Property.SetValue(roleIds);
            RaisePropertyValueChanged();
        }
        
        public bool Equals(ModuleRoleSelectorEditController other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Equality compares the base, the module and the height; editable and the control are
            // not compared.
            return base.Equals(other) && Equals(other.module, module)
                                      && other.height == height;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return Equals(obj as ModuleRoleSelectorEditController);
        }

        /// <summary>
        /// Hashes the same fields that Equals compares, combined with the multiplier 397; a null
        /// module contributes 0.
        /// </summary>
        public override int GetHashCode() => ((((base.GetHashCode() * 397) ^ (module != null ? module.GetHashCode() : 0)) * 397) ^ height);

        /// <summary>
        /// Static object.Equals handles the null and same-reference cases, then calls the
        /// overridden Equals.
        /// </summary>
        public static bool operator ==(ModuleRoleSelectorEditController left, ModuleRoleSelectorEditController right) => Equals(left, right);

        public static bool operator !=(ModuleRoleSelectorEditController left, ModuleRoleSelectorEditController right) => !Equals(left, right);
    }
}
