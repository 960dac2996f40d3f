/*
 * Checks a plugin widget's parsed config.json against the property types known to the registry,
 * collecting every problem as a JSON path plus message rather than stopping at the first. Validate
 * finds the top-level properties key and checks each property description. A description needs a
 * valid name and an object value with a known type. Its keys must be the fields that type allows,
 * mandatory fields must be present, and each value must have the expected data type and fit in int
 * or float. Properties of type object are validated recursively through their nested properties
 * key. Errors accumulate in one list held by the instance and never cleared, so a second Validate
 * call also returns the earlier errors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PackageReader
{
    internal class ConfigJsonValidator
    {
        private readonly IPropertyTypeRegistry propertyTypeRegistry;
        private const string PROPERTY_KEY = "properties";
        private const string TYPE_KEY = "type";

        /// <summary>
        /// Shared by all checks; Validate returns this same list instance.
        /// </summary>
        private readonly IList<ConfigJsonValidationError> errors;
        
        public ConfigJsonValidator()
        {
            propertyTypeRegistry = ServiceLocator.Resolve<IPropertyTypeRegistry>();
            errors = new List<ConfigJsonValidationError>();
        }
        
        public IEnumerable<ConfigJsonValidationError> Validate(JObject config)
        {
            JProperty propertiesProperty = config.Property(PROPERTY_KEY);
            // A config with no properties key yields zero errors.
            if (propertiesProperty == null) return Enumerable.Empty<ConfigJsonValidationError>();
            
            ValidateProperties(propertiesProperty);
            
            return errors;
        }

        private void ValidateProperties(JProperty propertyObject)
        {
            if (!(propertyObject.Value is JObject))
            {
                AddError(propertyObject, "Value must be an object describing the properties.");
                return;
            }
            
            // Each property is validated on its own, so one bad property does not hide errors in
            // its siblings.
            foreach (JProperty property in ((JObject) propertyObject.Value).Children().OfType<JProperty>())
            {
                ValidateProperty(property);
            }
        }

        private void ValidateProperty(JProperty property)
        {
            // A bad name is reported but checking continues, so the value's own errors are still
            // collected; "myProp2" passes, while "MyProp" and "my_prop" fail.
            if (!IsValidPropertyName(property.Name))
            {
                AddError(property, "Invalid key, keys must start with a lowercase ASCII letter followed by zero or more ASCII letters and/or digits.");
            }

            // The checks below need an object, so a non-object value ends this property's
            // validation.
            if (!(property.Value is JObject))
            {
                AddError(property, "Value must be an object.");
                return;
            }

            JObject value = (JObject)property.Value;
            
            JProperty typeProperty = value.Property(TYPE_KEY);
            if (typeProperty == null)
            {
                AddError(property, "Key 'type' is missing.");
                return;
            }

            // The token's text is used as the type name, so a numeric type value is looked up by
            // its digits.
            string type = typeProperty.Value.ToString();
            if (!propertyTypeRegistry.IsValidTypeName(type))
            {
                AddError(typeProperty,
                    $"Invalid value '{typeProperty.Value}', supported types are: " +
                    string.Join(", ", propertyTypeRegistry.GetTypeNames()) + ".");
                return;
            }

            List<PropertyTypeField> fields = propertyTypeRegistry.GetFields(type).ToList();
            // ToDictionary throws if the registry returns two fields with the same name.
            var validFieldsByName = fields.ToDictionary(field => field.Name);

            // The three checks all run, so one property can collect unknown-key, missing-key and
            // data-type errors together.
            CheckForUnknownKeys(value, validFieldsByName, type);

            CheckForMissingMandatoryKeys(value, property, fields, type);

            CheckDataTypeOfValue(value, validFieldsByName);

            // Only the object type recurses, and its nested properties key has already passed the
            // unknown-key and data-type checks as an ordinary field.
            if (type == "object")
            {
                JProperty objectProperties = value.Property(PROPERTY_KEY);
                if (objectProperties != null)
                {
                    ValidateProperties(objectProperties);
                }
            }
        }

        private bool IsValidPropertyName(string name)
        {
            return Regex.IsMatch(name, @"^[a-z][a-zA-Z0-9]*$");
        }

        private void CheckForUnknownKeys(JObject value, Dictionary<string, PropertyTypeField> validFieldsByName, string typeValue)
        {
            value.Properties()
                .Where(p => p.Name != TYPE_KEY && !validFieldsByName.Keys.Contains(p.Name))
                .ForEach(p =>
                {
                    // The key "type" is always exempt; the message lists the allowed keys, or says
                    // that no others are allowed when the type has no fields.
                    string message = validFieldsByName.Keys.Any()
                        ? $"Unknown key, valid keys for type '{typeValue}' are: {string.Join(", ", validFieldsByName.Keys)}."
                        : $"Unknown key, no other keys for type '{typeValue}' may be specified.";
                    
                    AddError(p, message);
                });
        }

        private void CheckForMissingMandatoryKeys(JObject value, JProperty property, IEnumerable<PropertyTypeField> validFields, string typeValue)
        {
            IEnumerable<string> definedFieldKeys = value.Properties().Select(p => p.Name);
            // Missing mandatory fields are matched by name only, and all of them are reported in a
            // single error on the parent property.
            List<string> missingMandatoryKeys = validFields.Where(field => field.IsMandatory).Select(field => field.Name)
                .Where(name => !definedFieldKeys.Contains(name)).ToList();
            
            if (missingMandatoryKeys.Any())
            {
                AddError(property, $"Type '{typeValue}' is missing the following required key(s): " + string.Join(", ", missingMandatoryKeys) + ".");
            }
        }

        private void CheckDataTypeOfValue(JObject value,
            IDictionary<string, PropertyTypeField> validFieldsByName)
        {
            value.Properties()
                .Where(p => validFieldsByName.ContainsKey(p.Name))
                .ForEach(p => CheckDataTypeOfField(validFieldsByName, p));
        }

        private void CheckDataTypeOfField(IDictionary<string, PropertyTypeField> validFieldsByName,
            JProperty field)
        {
            PropertyTypeField.ValueDataType valueDataType = ToValueDataType(field.Value.Type);
            PropertyTypeField.ValueDataType requiredDataType = validFieldsByName[field.Name].DataType;

            // A JSON integer is accepted where a fraction is required, so 3 satisfies a fraction
            // field, but 3.0 is a Float token and fails a number field.
            bool isNumberFraction = valueDataType == PropertyTypeField.ValueDataType.Number &&
                                    requiredDataType == PropertyTypeField.ValueDataType.Fraction;

            if (valueDataType != requiredDataType && !isNumberFraction)
            {
                AddError(field, $"Value is of type '{valueDataType.ToLowerString()}', but expected '{requiredDataType.ToLowerString()}'.");
                return;
            }

            try
            {
                if (requiredDataType == PropertyTypeField.ValueDataType.Number)
                {
                    VerifyNumberValue(field);
                }
                else if (requiredDataType == PropertyTypeField.ValueDataType.Fraction)
                {
                    VerifyFractionValue(field);
                }
            }
            catch (NumericOverflowException e)
            {
                // The sign of the text picks the wording: "-5000000000" is reported as too small
                // and "5000000000" as too large.
                string longOrShort = e.Value.StartsWith("-") ? "small" : "large";
                AddError(field, $"Value '{e.Value}' is too {longOrShort}, must be between {e.MinValue} and {e.MaxValue}.");
            }
        }

        private static void VerifyNumberValue(JProperty p)
        {
            // For an integer token the text is its digits; "2147483648" is one past int.MaxValue,
            // so TryParse rejects it.
            string value = p.Value.Value<string>();
            if (!int.TryParse(value, out _))
            {
                throw new NumericOverflowException(value, int.MinValue.ToString(), int.MaxValue.ToString());
            }
        }

        private static void VerifyFractionValue(JProperty p)
        {
            string value = p.Value.Value<string>();
            // The token text is invariant-formatted, so it is parsed with the invariant culture
            // regardless of the machine's settings.
            if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                throw new NumericOverflowException(value, float.MinValue.ToString(), float.MaxValue.ToString());
            }
        }

        private static PropertyTypeField.ValueDataType ToValueDataType(JTokenType type)
        {
            switch (type)
            {
                case JTokenType.Object: return PropertyTypeField.ValueDataType.Object;
                case JTokenType.Array: return PropertyTypeField.ValueDataType.Array;
                case JTokenType.String: return PropertyTypeField.ValueDataType.String;
                case JTokenType.Integer: return PropertyTypeField.ValueDataType.Number;
                case JTokenType.Float: return PropertyTypeField.ValueDataType.Fraction;
                case JTokenType.Boolean: return PropertyTypeField.ValueDataType.Boolean;
                // Every other token type, including JSON null, Date and Guid tokens, maps to Null.
                default: return PropertyTypeField.ValueDataType.Null;
            }
        }

        private void AddError(JProperty property, string message)
        {
            // Path is the JSON path from the root, such as properties.title.type, and the reader
            // shows it in front of each message.
            errors.Add(new ConfigJsonValidationError(property.Path, message));
        }
    }

    /// <summary>
    /// Carries the offending text and the allowed bounds as strings from the verify methods to
    /// CheckDataTypeOfField, which turns them into a validation error.
    /// </summary>
    internal class NumericOverflowException : Exception
    {
        public string Value { get; }
        public string MinValue { get; }
        public string MaxValue { get; }

        public NumericOverflowException(string value, string minValue, string maxValue)
        {
            Value = value;
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }
}
