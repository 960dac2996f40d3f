using System;
using System.ComponentModel;
using System.Linq;

namespace Zenranix.Modeler.Utility.Property {
  /// <summary>
  /// Utility methods for <see cref="PropertyCollection"/>
  /// </summary>
  public static class PropertyCollectionUtil {
    /// <summary>
    /// Add all static attributes to a PropertyCollection.
    /// If the DefaultPropertyAttribute is set on the class, it wil be used as the default property for this PropertyCollection.
    /// If tye BrowsableAttribute is set on the property, it is included when Browsable is true.
    /// </summary>
    public static void AddStaticProperties(this PropertyCollection collection, Type type, object instance) {
      // The collection must be empty, so that static properties come first and DefaultProperty is
      // set before any other helper adds properties.
      Validate.Precondition(collection.Properties.Count == 0, "AddStaticProperties must be the first to add properties.");

      // Base classes are searched as well. Each attribute found overwrites DefaultProperty; with
      // none, DefaultProperty keeps its current value.
      var defaultPropertyAttributes = type.GetCustomAttributes(typeof(DefaultPropertyAttribute), true).Cast<DefaultPropertyAttribute>();
      foreach (var defaultPropertyAttribute in defaultPropertyAttributes) {
        collection.DefaultProperty = defaultPropertyAttribute.Name;
      }

      foreach (PropertyDescriptor propertyDescriptor in TypeDescriptor.GetProperties(type)) {
        // A property without a BrowsableAttribute is included. Only an explicit Browsable(false)
        // leaves it out.
        var browseAttr = propertyDescriptor.Attributes.OfType<BrowsableAttribute>().FirstOrDefault();
        if (browseAttr != null && !browseAttr.Browsable) {
          continue;
        }

        // Every static property reads its value from the same instance through its descriptor.
        collection.AddProperty(new StaticPropertyInfo(propertyDescriptor, instance));
      }
    }

    /// <summary>
    /// Adds a property to a PropertyCollection
    /// </summary>
    public static PropertyInfo<T> AddProperty<T>(this PropertyCollection collection, string category, string name, Func<T> getter) {
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull(getter, "getter");

      var info = new PropertyInfo<T>(category, name, getter);
      collection.AddProperty(info);
      return info;
    }

    /// <summary>
    /// Adds a boolean property that uses a true/false dropdown box.
    /// </summary>
    public static PropertyInfo<bool> AddBooleanProperty(this PropertyCollection collection, string category, string name, string trueValue, string falseValue, Func<bool> getter) {
      Validate.StringArgument(name, "name");
      Validate.StringArgument(trueValue, "trueValue");
      Validate.StringArgument(falseValue, "falseValue");
      Validate.ArgumentNotNull(getter, "getter");

      // Both captions must be non-empty. Each maps to one boolean value in the dropdown.
      var allowedValues = new KeyValueList<bool>();
      allowedValues.Add(trueValue, true);
      allowedValues.Add(falseValue, false);

      return collection.AddChoicePropertyInternal(category, name, allowedValues, false, getter);
    }

    /// <summary>
    /// Adds a property that shows a dropdown box with options. 
    /// </summary>
    public static PropertyInfo<T> AddChoiceProperty<T>(this PropertyCollection collection, string category, string name, KeyValueList<T> allowedValues, Func<T> getter) {
      // category is not validated and may be null or empty.
      Validate.StringArgument(name, "name");
      Validate.ArgumentNotNull(allowedValues, "allowedValues");
      Validate.ArgumentNotNull(getter, "getter");

      return collection.AddChoicePropertyInternal(category, name, allowedValues, false, getter);
    }
  }
}
