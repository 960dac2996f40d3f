using System;

namespace Zenranix.Modeler.ExtensionLoader
{
    /// <summary>
    /// One property of an extension metamodel class, as the extension's interface declares it.
    /// TypeInModelClass is the type the generated model class uses for it: the declared type, until
    /// the type generator replaces extension types with the generated ones.
    /// </summary>
    public class ModelProperty
    {
        public ModelProperty(string name, Type type, bool isExtensionType, bool isList, bool isByNameReference)
        {
            Name = name;
            Type = type;
            IsExtensionType = isExtensionType;
            IsList = isList;
            IsByNameReference = isByNameReference;
            TypeInModelClass = type;
        }

        public string Name { get; }

        public Type Type { get; }

        /// <summary>
        /// Whether the (element) type is a class of the extension metamodel itself.
        /// </summary>
        public bool IsExtensionType { get; }

        public bool IsList { get; }

        /// <summary>
        /// Whether the property refers to another object by its qualified name instead of
        /// containing it; its type's first type argument is the referred class.
        /// </summary>
        public bool IsByNameReference { get; }

        public Type TypeInModelClass { get; set; }
    }
}
