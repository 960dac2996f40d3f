/*
 * Marks a class whose public static parameterless Init method sets up styles; Initialize finds
 * that method by reflection and calls it.
 */
using System;
using System.Reflection;
using Zenranix.Common; 
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    [AttributeUsage(AttributeTargets.Class)]
    [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
    public sealed class StylesInitializerAttribute : Attribute
    {
        public int? Priority { get; }

        /// <summary>
        /// The Int32.MaxValue default sorts classes without an explicit priority after all
        /// prioritised ones.
        /// </summary>
        public StylesInitializerAttribute(int priority = Int32.MaxValue)
        {
            this.Priority = priority;
        }

        public static void Initialize(Type type)
        {
            var method = type.GetMethod("Init", BindingFlags.Static | BindingFlags.Public, null, Type.EmptyTypes, null);

            // A class lacking a matching Init stops the whole run with TypeLoadException.
            // Exceptions thrown inside Init arrive wrapped in TargetInvocationException.
            if (method == null)
                throw new TypeLoadException($"The type '{type.FullName}' is not supported by the 'Styling' attribute. Styling classes should contain a public static parameter-less 'Init' method.");

            method.Invoke(null, new object[] { });
        }
    }
}
