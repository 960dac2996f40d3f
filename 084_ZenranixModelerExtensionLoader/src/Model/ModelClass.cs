using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ExtensionLoader.Model
{
    /// <summary>
    /// One class of an extension metamodel: the interface the extension declares for it, its
    /// properties and, once the type generator has seen the property that contains it, its parent
    /// class and that property. A class without a parent is a document.
    /// </summary>
    public class ModelClass
    {
        public ModelClass(string name, Type interfaceType, bool isIdentifiable, IReadOnlyList<ModelProperty> properties)
        {
            Name = name;
            InterfaceType = interfaceType;
            IsIdentifiable = isIdentifiable;
            Properties = properties;
        }

        public string Name { get; }

        public Type InterfaceType { get; }

        /// <summary>
        /// Whether the class gets an identifier type, so that it can be referred to by name.
        /// </summary>
        public bool IsIdentifiable { get; }

        public IReadOnlyList<ModelProperty> Properties { get; }

        public ModelClass Parent { get; set; }

        public ModelProperty ParentProperty { get; set; }
    }
}
