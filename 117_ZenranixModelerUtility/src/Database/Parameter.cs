/*
 * Describes one connection parameter: the key written into a connection string, display text,
 * whether it must be set, password and hidden flags, its value type and, for enums, the allowed
 * strings. The constructor runs the default through the same CheckValue that the Value setter
 * uses, so a default that a later assignment would reject fails at construction. The current value
 * starts as the default only for must-specify parameters and as null otherwise, and
 * ConnectionInfo.ConnectionString leaves null values out. File-name metadata is set afterwards
 * through internal setters.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Database
{
    public class Parameter
    {
        private readonly string             keyName;
        private readonly string             name, category, description;
        private readonly bool               mustSpecify, isPassword, isHidden;
        private readonly object             defaultValue;
        private readonly ParameterType      type;
        private readonly List<string>       enumValues;
        private object                      value;
        private bool                        isFileName;
        private string                      defaultExtension, fileFilter;

        internal Parameter (string keyName, string name, string category, string description, bool mustSpecify, bool isPassword, bool isHidden, object defaultValue, ParameterType type, params string[] enumValues)
        {
            // Password parameters can only hold strings; this is checked before any field is
            // assigned.
            if (isPassword && type != ParameterType.String)
                throw new ArgumentException("If the parameter is a password, the type must be String.");

            this.keyName      = keyName;
            this.name         = name;
            this.category     = category;
            this.description  = description;
            this.mustSpecify  = mustSpecify;
            this.isPassword   = isPassword;
            this.isHidden     = isHidden;
            this.type         = type;
            // The params array is copied, so later changes to the caller's array don't change the
            // allowed values; no enum values gives an empty list.
            this.enumValues   = new List<string>(enumValues);

            // This must come after mustSpecify, isHidden, type and enumValues are assigned,
            // because CheckValue reads them; a null default on a must-specify or hidden parameter
            // throws here.
            this.CheckValue(defaultValue, "Default value");

            this.defaultValue = defaultValue;
            // Example: a must-specify String with default "" starts as ""; an optional Boolean
            // with default false starts as null, so its default is only metadata until a value is
            // assigned.
            this.value = mustSpecify ? defaultValue : null;

            this.isFileName = false;
            this.defaultExtension = "";
            this.fileFilter = "";
        }

        public string KeyName
        {
            get { return keyName; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Category
        {
            get { return category; }
        }
        
        public string Description
        {
            get { return description; }
        }

        public bool MustSpecify
        {
            get { return mustSpecify; }
        }

        public bool IsPassword
        {
            get { return isPassword; }
        }

        public bool IsHidden
        {
            get { return isHidden; }
        }

        public object DefaultValue
        {
            get { return defaultValue; }
        }

        public ParameterType Type
        {
            get { return type; }
        }

        public ReadOnlyList<string> EnumValues
        {
            get { return enumValues.ReadOnly(); }
        }
        
        public object Value
        {
            get { return value; }
            // Every assignment goes through CheckValue, null included, so a must-specify or hidden
            // parameter can never be cleared once created.
            set
            {
                CheckValue(value, "Value");
                this.value = value;
            }
        }

        public bool IsFileName
        {
            get { return isFileName; }
            internal set
            {
                // Only turning the flag on is guarded; setting it to false is allowed for any
                // type.
                if (value && type != ParameterType.String)
                    throw new InvalidOperationException("Parameter must be of type String to be a file name.");

                isFileName = value;
            }
        }

        public string DefaultExtension
        {
            get { return defaultExtension; }
            internal set { defaultExtension = value; }
        }
        
        public string FileFilter
        {
            get { return fileFilter; }
            internal set { fileFilter = value; }
        }

        /// <summary>
        /// A null value is rejected only for must-specify or hidden parameters. Any other value
        /// must have exactly the runtime type for the parameter type, with no conversion: a boxed
        /// long or short is rejected for Int32. ConnectionInfo.SetValues converts parsed text to
        /// bool or int before assigning for this reason.
        /// </summary>
        private void CheckValue (object checkValue, string valueName)
        {
            if (checkValue == null)
            {
                if (mustSpecify || isHidden)
                    throw new ArgumentException(valueName + " cannot be null because the parameter value must always be specified, or is hidden from the user interface.");

                // All OK
                return;
            }

            // Type to check
            Type typeToCheck = null;

            // Find the type
            switch (type)
            {
                case ParameterType.Boolean:
                    typeToCheck = typeof(bool);
                    break;

                case ParameterType.Int32:
                    typeToCheck = typeof(int);
                    break;

                case ParameterType.String:
                    typeToCheck = typeof(string);
                    break;

                case ParameterType.Enum:
                    typeToCheck = typeof(string);

                    // Enum values are compared with ordinary string equality, so case must match.
                    // A non-string value skips this test and fails the exact type check after the
                    // switch.
                    if (checkValue is string && !enumValues.Contains(checkValue as string))
                        throw new ArgumentException(valueName + " must be one of the enum values");
                    break;
            }

            // Compare the exact type
            if (checkValue.GetType() != typeToCheck)
                throw new ArgumentException(valueName + " must be a " + typeToCheck.Name);
        }
    }
}
