using System;
using System.Collections.Generic;
using System.Collections;

namespace Zenranix.Modeler.Utility.Database
{
    /// <summary>
    /// Manages a collection of database parameters.
    /// </summary>
    public class ParameterCollection : IEnumerable<Parameter>
    {
        private readonly List<Parameter>    parameters;
        private readonly List<string>       categories;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterCollection"/> class.
        /// </summary>
        public ParameterCollection ()
        {
            this.parameters = new List<Parameter>();
            this.categories = new List<string>();
        }

        /// <summary>
        /// Gets all parameters held by this collection.
        /// </summary>
        /// <value>The parameters.</value>
        public ReadOnlyList<Parameter> Parameters
        {
            get { return this.parameters.ReadOnly(); }
        }

        /// <summary>
        /// Gets all categories held by this collection.
        /// </summary>
        /// <value>The categories.</value>
        public ReadOnlyList<string> Categories
        {
            get { return this.categories.ReadOnly(); }
        }

        /// <summary>
        /// Finds the parameter with the specified key name.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <returns></returns>
        public Parameter FindParameter (string keyName)
        {
            // Lookup ignores case, so "data source" finds "Data Source". If two parameters differ
            // only by case, the first one added wins. Returns null when no parameter matches.
            return this.parameters.Find(parameter => parameter.KeyName.ToLowerInvariant() == keyName.ToLowerInvariant());
        }

        /// <summary>
        /// Finds all parameters in the specified category.
        /// </summary>
        /// <param name="category">Category.</param>
        /// <returns></returns>
        public ReadOnlyList<Parameter> GetParameters (string category)
        {
            // Unlike FindParameter, category matching is exact and case-sensitive.
            return this.parameters.FindAll(parameter => parameter.Category == category).ReadOnly();
        }


        /// <summary>
        /// Adds a parameter to this collection.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="name">Name.</param>
        /// <param name="category">Category.</param>
        /// <param name="description">Description.</param>
        /// <param name="mustSpecify">Must specify.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="type">Type.</param>
        internal void AddParameter (string keyName, string name, string category, string description, bool mustSpecify, object defaultValue, ParameterType type)
        {
            // These overloads set isPassword and isHidden as follows: plain is neither, hidden is
            // isHidden only, password is isPassword only. Parameter's constructor enforces the
            // rules that go with these flags.
            AddParameter(new Parameter(keyName, name, category, description, mustSpecify, false, false, defaultValue, type));
        }

        /// <summary>
        /// Adds a hidden parameter to this collection.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="name">Name.</param>
        /// <param name="category">Category.</param>
        /// <param name="description">Description.</param>
        /// <param name="mustSpecify">Must specify.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="type">Type.</param>
        internal void AddHiddenParameter (string keyName, string name, string category, string description, bool mustSpecify, object defaultValue, ParameterType type)
        {
            // A hidden parameter cannot hold null. Its default value therefore must not be null,
            // or the constructor throws.
            AddParameter(new Parameter(keyName, name, category, description, mustSpecify, false, true, defaultValue, type));
        }

        /// <summary>
        /// Adds a password parameter to this collection.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="name">Name.</param>
        /// <param name="category">Category.</param>
        /// <param name="description">Description.</param>
        /// <param name="mustSpecify">Must specify.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="type">Type.</param>
        internal void AddPasswordParameter (string keyName, string name, string category, string description, bool mustSpecify, object defaultValue, ParameterType type)
        {
            AddParameter(new Parameter(keyName, name, category, description, mustSpecify, true, false, defaultValue, type));
        }

        /// <summary>
        /// Adds an enum parameter to this collection.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="name">Name.</param>
        /// <param name="category">Category.</param>
        /// <param name="description">Description.</param>
        /// <param name="mustSpecify">Must specify.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="enumValues">Enum values.</param>
        internal void AddEnumParameter (string keyName, string name, string category, string description, bool mustSpecify, object defaultValue, params string[] enumValues)
        {
            AddParameter(new Parameter(keyName, name, category, description, mustSpecify, false, false, defaultValue, ParameterType.Enum, enumValues));
        }

        /// <summary>
        /// Adds an hidden enum parameter to this collection.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="name">Name.</param>
        /// <param name="category">Category.</param>
        /// <param name="description">Description.</param>
        /// <param name="mustSpecify">Must specify.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="enumValues">Enum values.</param>
        internal void AddHiddenEnumParameter (string keyName, string name, string category, string description, bool mustSpecify, object defaultValue, params string[] enumValues)
        {
            // A hidden enum parameter gets the same non-null rule, plus membership in enumValues.
            AddParameter(new Parameter(keyName, name, category, description, mustSpecify, false, true, defaultValue, ParameterType.Enum, enumValues));
        }

        /// <summary>
        /// Adds a file name parameter to this collection.
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="name"></param>
        /// <param name="category"></param>
        /// <param name="description"></param>
        /// <param name="mustSpecify"></param>
        /// <param name="defaultValue"></param>
        /// <param name="defaultExtension"></param>
        /// <param name="fileFilter"></param>
        internal void AddFileNameParameter (string keyName, string name, string category, string description, bool mustSpecify, object defaultValue, string defaultExtension, string fileFilter)
        {
            // The parameter is created as String before IsFileName is set, because the setter
            // rejects any other type.
            var parameter = new Parameter(keyName, name, category, description, mustSpecify, false, false, defaultValue, ParameterType.String);
            parameter.IsFileName     = true;
            parameter.DefaultExtension = defaultExtension;
            parameter.FileFilter = fileFilter;

            AddParameter(parameter);
        }

        /// <summary>
        /// Parameters are stored in the order they were added, and that order becomes the order of
        /// keys in ConnectionString. Categories keep the order in which they first appear. Key
        /// names are not checked for duplicates.
        /// </summary>
        private void AddParameter(Parameter parameter)
        {
            this.parameters.Add(parameter);

            if (!this.categories.Contains(parameter.Category))
            {
                this.categories.Add(parameter.Category);
            }
        }

        #region IEnumerable<Parameter> Members

        public IEnumerator<Parameter> GetEnumerator ()
        {
            return parameters.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator ()
        {
            return parameters.GetEnumerator();
        }

        #endregion


        /// <summary>
        /// Gets the value of the specified parameter.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns></returns>
        public object GetValue (string parameterName)
        {
            // Unlike ConnectionInfo.GetValue, an unknown name throws InvalidOperationException
            // here, not ArgumentOutOfRangeException.
            var parameter = FindParameter(parameterName);

            if (parameter == null)
                throw new InvalidOperationException(parameterName + " not in " + this);

            return parameter.Value;
        }

        /// <summary>
        /// Sets the value of the specified parameter.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="value">The value.</param>
        public void SetValue(string parameterName, object value)
        {
            var parameter = FindParameter(parameterName);

            if (parameter == null)
                throw new InvalidOperationException(parameterName + " not in " + this);

            parameter.Value = value;
        }
    }
}
