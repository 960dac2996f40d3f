/*
 * Marks a class with one or more former type names; several may be applied.
 */
using System;

namespace Zenranix.Modeler.ProjectUserSettings {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class OldTypeNameAttribute : Attribute {
        public string OldTypeName { get; }

        public OldTypeNameAttribute(string oldTypeName) {
            OldTypeName = oldTypeName;
        }
    }
}
