using System;
using System.Diagnostics.CodeAnalysis;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Factory class for controls that can be used in the edit fields of properties.
    /// (The "edit field" is that part of a property where you can enter a new value for the property.)
    /// </summary>
    public abstract class EditController<T> : IEditController
    {
        protected EditController(bool showLabel)
        {
            Property = null;
            ShowLabel = showLabel;
        }

        /// <summary>
        /// The property specification for which this edit controller is created.
        /// </summary>
        protected EditControllerPropertySpec<T> Property { get; private set; }

        /// <summary>
        /// The Eto control. If not created yet, it will be created.
        /// </summary>
        protected internal Control EtoEditControl { get; private set; }

        internal bool ShowLabel { get; }

        /// <inheritdoc />
        public virtual bool CanGrowVertically => false;

        /// <inheritdoc />
        public virtual PropertyKind Kind => PropertyKind.Normal;

        /// <summary>
        /// Returns the property view state of the given property.
        /// </summary>
        [CanBeNull]
        public virtual IPropertyViewState GetPropertyViewState() => null;

        /// <summary>
        /// The property changed. Can be called to update state between controls (e.g. dependant controls)
        /// </summary>
        public event Action PropertyValueChanged;

        /// <summary>
        /// Only replaces the spec; the Eto control is neither created nor refreshed.
        /// </summary>
        internal void InitPropertySpec(EditControllerPropertySpec<T> propertySpec) =>
            Property = propertySpec;

        internal void InitEto(EditControllerPropertySpec<T> propertySpec)
        {
            InitPropertySpec(propertySpec);
            // Overwrites any earlier control, so calling this twice builds a new control.
            EtoEditControl = CreateEtoEditControl();
        }

        /// <summary>
        /// Assumes InitEto already ran, since the update works on the existing control.
        /// </summary>
        internal void EtoUpdate(EditControllerPropertySpec<T> propertySpec)
        {
            InitPropertySpec(propertySpec);
            UpdateEtoEditControl();
        }

        protected virtual Control CreateEtoEditControl()
        {
            throw new NotImplementedException("This method should be abstract and implemented in all derived classes.");
        }

        protected virtual void UpdateEtoEditControl()
        {
            throw new NotImplementedException("This method should be abstract and implemented in all derived classes.");
        }

        /// <summary>
        /// The legacy WinForms edit control that some controllers still build beside the Eto one.
        /// </summary>
        protected virtual System.Windows.Forms.Control CreateEditControl()
        {
            throw new NotImplementedException("This method should be abstract and implemented in all derived classes.");
        }

        protected virtual void UpdateEditControl()
        {
            throw new NotImplementedException("This method should be abstract and implemented in all derived classes.");
        }

        /// <summary>
        /// Gives the edit controller the opportunity to commit pending edits, e.g. when text boxes have the focus.
        /// </summary>
        protected internal virtual void CommitEdit()
        {
        }

        protected void RaisePropertyValueChanged() => PropertyValueChanged?.Invoke();

        /// <summary>
        /// Two controllers are equal when they have the same runtime type and ShowLabel; the
        /// property spec is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && ((EditController<T>) obj).ShowLabel == ShowLabel;
        }


        protected bool Equals(EditController<T> other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.ShowLabel.Equals(ShowLabel);
        }

        /// <summary>
        /// Uses only the type so that instances equal by Equals, which also compares ShowLabel,
        /// still share a hash code.
        /// </summary>
        public override int GetHashCode() => GetType().GetHashCode();
    }
}
