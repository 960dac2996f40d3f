using System;
using System.Collections.Concurrent;
using System.Reflection;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Readable descriptions of model elements and their types for messages, undo steps and
    /// titles: "Microflow" / "microflow" for a type, "microflow 'Process'" for an element.
    /// A type reads as the name registered for it (the document type registry registers each
    /// document type's name, capitalized and lower-case), else as its class name split into
    /// words ("ChangeObjectAction" gives "Change object action"). An element that is
    /// <see cref="IDescribable"/> describes itself where it returns a description.
    /// </summary>
    public static class Description
    {
        static readonly ConcurrentDictionary<Type, string> typeNames = new ConcurrentDictionary<Type, string>();
        static readonly ConcurrentDictionary<Type, string> lowerTypeNames = new ConcurrentDictionary<Type, string>();

        /// <summary>
        /// Registers the readable name of a type, in its capitalized form (toLower false) or its
        /// lower-case form (toLower true).
        /// </summary>
        public static void RegisterTypeName(Type type, bool toLower, string name)
        {
            (toLower ? lowerTypeNames : typeNames)[type] = name;
        }

        /// <summary>
        /// Registers the readable name of a type; its lower-case form is the name lower-cased.
        /// </summary>
        public static void RegisterTypeName(Type type, string name)
        {
            RegisterTypeName(type, false, name);
            RegisterTypeName(type, true, name.ToLowerInvariant());
        }

        /// <summary>
        /// The readable name of the element's type, or of the type itself when a Type is given;
        /// lower-case when toLower is set.
        /// </summary>
        public static string Type(object obj, bool toLower = false)
        {
            if (obj is IDescribable describable && !(obj is System.Type))
            {
                string custom = Custom(describable, DescriptionType.Type);
                if (!string.IsNullOrEmpty(custom))
                    return toLower ? ToLowerFirst(custom) : custom;
            }
            return TypeName(obj as System.Type ?? ReferredType(obj), toLower);
        }

        /// <summary>
        /// The element's type and name, e.g. "Microflow 'Process'"; the type lower-case when
        /// verbose is set (the form used inside a sentence); includeIdentifier names the element
        /// by its qualified name where it has one; appendUuid adds the element's ID.
        /// </summary>
        public static string TypeAndName(this object obj, bool verbose = false, bool includeIdentifier = false, bool appendUuid = false)
        {
            string text = null;
            if (obj is IDescribable describable)
            {
                string custom = Custom(describable, DescriptionType.Instance);
                if (!string.IsNullOrEmpty(custom))
                    text = verbose ? custom : ToUpperFirst(custom);
            }
            if (text == null)
            {
                string name = Name(obj, includeIdentifier);
                text = Type(obj, verbose) + (string.IsNullOrEmpty(name) ? "" : " '" + name + "'");
            }
            if (appendUuid && obj is IStorageObject storageObject)
                text += " (" + storageObject.ID + ")";
            return text;
        }

        /// <summary>
        /// The fullest description of the element (progress window, details): its own detailed
        /// description where it gives one, else its type and name.
        /// </summary>
        public static string Detailed(object obj, bool toLower = false)
        {
            if (obj is IDescribable describable)
            {
                string custom = Custom(describable, DescriptionType.Detailed);
                if (!string.IsNullOrEmpty(custom))
                    return toLower ? ToLowerFirst(custom) : custom;
            }
            return TypeAndName(obj, toLower, true);
        }

        static string Custom(IDescribable describable, DescriptionType descriptionType)
        {
            // No description is the empty text.
            return describable.GetCustomDescription(descriptionType).LocalizedValue;
        }

        static string TypeName(Type type, bool toLower)
        {
            // A registered name of the type or of the nearest base type that has one.
            for (var t = type; t != null; t = t.BaseType)
            {
                if ((toLower ? lowerTypeNames : typeNames).TryGetValue(t, out var registered))
                    return registered;
            }
            string name = type.Name;
            int arity = name.IndexOf('`');
            if (arity > 0)
                name = name.Substring(0, arity);
            if (type.IsInterface && name.Length > 1 && name[0] == 'I' && char.IsUpper(name[1]))
                name = name.Substring(1);
            string text = name.DeCamelCase();
            return toLower ? text.ToLowerInvariant() : text;
        }

        /// <summary>
        /// An identifier (a reference to an element) is described by the type it refers to.
        /// </summary>
        static Type ReferredType(object obj)
        {
            var resolvedType = obj.GetType().GetProperty("ResolvedType", BindingFlags.Public | BindingFlags.Instance);
            if (resolvedType != null && resolvedType.PropertyType == typeof(System.Type) && resolvedType.GetValue(obj) is System.Type referred)
                return referred;
            return obj.GetType();
        }

        static string Name(object obj, bool qualified)
        {
            if (qualified && StringProperty(obj, "QualifiedName") is string qualifiedName && qualifiedName.Length > 0)
                return qualifiedName;
            if (obj is INamedObject named)
                return named.Name;
            return StringProperty(obj, "Name");
        }

        static string StringProperty(object obj, string name)
        {
            var property = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance, null, typeof(string), System.Type.EmptyTypes, null);
            return property?.GetValue(obj) as string;
        }

        static string ToLowerFirst(string text) => text.Length == 0 ? text : char.ToLowerInvariant(text[0]) + text.Substring(1);

        static string ToUpperFirst(string text) => text.Length == 0 ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
    }
}
