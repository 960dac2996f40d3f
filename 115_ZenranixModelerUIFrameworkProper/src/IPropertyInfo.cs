using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public interface IPropertyInfo
    {
        // Determines the category of the property.
        PropertyCategory Category { get; }

        /// <summary>
        /// Determines whether this is considered the default property of the component.
        /// <br/>
        /// This is used to 'unwrap' component properties to allow off-canvas editing
        /// of the property, for example, the text property of the TextBox component.
        /// </summary>
        bool IsDefaultProperty { get; set; }

        /// <summary>
        /// Determines whether this property can be edited.
        /// </summary>
        bool IsEditable { get; set; }

        /// <summary>
        /// Determines the kind of the property.
        /// </summary>
        PropertyKind Kind { get; }

        /// <summary>
        /// The value the property has when not set.
        /// </summary>
        object DefaultValue { get; }
        LocalizableString GroupName { get; }
        bool HasPropertySetter { get; }
        IPropertyEditor PropertyEditor { get; }
        Type PropertyEditorType { get; }
        LocalizableString PropertyName { get; }
        IPropertyViewState ViewState { get; }

        /// <summary>
        /// Reads the current value of the property from its owner.
        /// </summary>
        object GetValue();
        /// <summary>
        /// Stores the value without checking it; call Validate afterwards to learn whether it is
        /// acceptable.
        /// </summary>
        void SetValue(object value);
        /// <summary>
        /// Checks the current value; SetPropertyValue reports its Successful flag.
        /// </summary>
        Result Validate();
    }
}
