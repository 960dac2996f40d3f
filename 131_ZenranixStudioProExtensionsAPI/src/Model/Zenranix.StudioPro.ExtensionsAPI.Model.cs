using System;

namespace Zenranix.StudioPro.ExtensionsAPI.Model
{
    /// <summary>
    /// Attribute to indicate that a class or interface shouldn't be auto-generated based on its type interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    class CodeGenerationAttribute : Attribute
    {
        /// <summary>
        /// If true, the generated class will not implement any members that are otherwise automatically 
        /// inherited from a base class.
        /// </summary>
        public bool ExcludeInherited { get; set; }

        /// <summary>
        /// If true, the class is considered base by the code generation algorithm, so all properties
        /// defined in this class (not in one of its base classes), will be marked as excluded from
        /// inheritance.
        /// </summary>
        public bool IsExcludedFromInherited { get; set; }

        /// <summary>
        /// Properties that should be excluded from generation, e.g. if the generator generates wrong or
        /// different code than the real type, but the code is only used internally.
        /// </summary>
        public string[] ExcludeProperties { get; set; } = [];
    }
}
