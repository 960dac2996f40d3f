/*
 * Property entry backed by a getter delegate and an optional typed setter, with validation
 * defaulting to success.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Properties
{
    internal sealed class PropertyInfo<TValue> : IPropertyInfo
    {
        private readonly Func<TValue> propertyGetter;

        public LocalizableString GroupName { get; }
        public LocalizableString PropertyName { get; }
        public PropertyCategory Category { get; init; }
        public object DefaultValue { get; init; }
        public bool IsDefaultProperty { get; set; }
        public PropertyKind Kind { get; init; }
        public Action<TValue> PropertySetter { get; init; }
        public IPropertyEditor PropertyEditor { get; init; }
        public Type PropertyEditorType { get; init; }
        public IPropertyViewState ViewState { get; init; }
        /// <summary>
        /// Editable by default, even when no setter is present.
        /// </summary>
        public bool IsEditable { get; set; } = true;
        /// <summary>
        /// Unless set at initialization, Validate returns Result.Success.
        /// </summary>
        public Func<Result> Validation { get; init; } = Result.Success;

        public bool HasPropertySetter => this.PropertySetter != null;

        public PropertyInfo(LocalizableString groupName, LocalizableString name, Func<TValue> getter)
        {
            ValidateMore.LocalizableStringArgumentNotNull(groupName, nameof(groupName));
            ValidateMore.LocalizableStringArgumentNotNull(name, nameof(name));
            this.GroupName = groupName;
            this.PropertyName = name;
            this.propertyGetter = getter ?? throw new ArgumentNullException(nameof(getter));
        }

        public object GetValue() => this.propertyGetter();

        public void SetValue(object value)
        {
            try
            {
                // Null becomes default(TValue), so for int a null sets 0. A value of another type,
                // such as a string for int, throws InvalidCastException, which is swallowed, as is
                // one thrown by the setter. Without a setter nothing happens.
                PropertySetter?.Invoke((TValue)(value ?? default(TValue)));
            }
            catch (InvalidCastException)
            {
            }
        }

        public Result Validate() => Validation();
    }
}
