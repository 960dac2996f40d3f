using System.ComponentModel;
using System;

namespace Zenranix.Modeler.Utility.Property {
  /// <summary>
  /// Utility methods to get information out of the <see cref="ITypeDescriptorContext"/>.
  /// </summary>
  public static class EditorUtil {
    /// <summary>
    /// Get the underlying <see cref="IPropertiesObject"/> out of the <see cref="ITypeDescriptorContext"/>.
    /// </summary>
    /// <exception cref="InvalidCastException">If the underlying object is not a <see cref="IPropertiesObject"/>.</exception>
    public static IPropertiesObject GetPropertiesObject(this ITypeDescriptorContext context) {
      // Throws InvalidCastException when Instance is not a PropertiesDescriptor.
      var propertiesDescriptor = (PropertiesDescriptor)context.Instance;
      return propertiesDescriptor.PropertiesObject;
    }

    /// <summary>
    /// Get the <see cref="IPropertyInfo"/> object associated with the property that is being edited.
    /// </summary>
    /// <exception cref="InvalidCastException">If the underlying object is not a <see cref="IPropertyInfo"/>.</exception>
    /// <exception cref="ArgumentException">If multiple values selected. Use <see cref="IPropertyInfo.AllowMultiSelect"/> to prevent this.</exception>
    public static IPropertyInfo GetPropertyInfo(this ITypeDescriptorContext context) {
      PropertyDescriptor descriptor = context.PropertyDescriptor;

      // With several objects selected, Instance is an array and the context's descriptor is the
      // property grid's merged one. The property is looked up again by name on the first selected
      // object to reach its PropertyInfoDescriptor.
      object[] instanceArray = context.Instance as object[];
      if (instanceArray != null) {
        descriptor = TypeDescriptor.GetProperties(instanceArray[0]).Find(context.PropertyDescriptor.Name, false);
      }
      
      // A failed lookup yields null here, and reading PropertyInfo then throws.
      var t = (PropertyInfoDescriptor)descriptor;
      return t.PropertyInfo;
    }
  }
}
