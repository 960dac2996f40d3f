/*
 * Helpers for emitting types. One copies every constructor of a base type onto a type builder as a
 * forwarding constructor; the other tells whether a model property holds a contained child rather
 * than a by-name reference.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExtensionLoader
{
    public static class GeneratorUtils
    {
        public static void GenerateBaseTypeConstructors(TypeBuilder typeBuilder, Type baseType, Action<ILGenerator> initializationAction = null)
        {
            foreach (var constructorInfo in baseType.GetConstructors(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var parameterInfos = constructorInfo.GetParameters();
                var parameterTypes = parameterInfos.Select(p => p.ParameterType).ToArray();
                // Each copy takes the same parameter types and is made public whatever the base
                // constructor's access.
                var constructor = typeBuilder.DefineConstructor(constructorInfo.Attributes | MethodAttributes.Public, constructorInfo.CallingConvention, parameterTypes);
                parameterInfos.ForEach((parameter, i) => constructor.DefineParameter(i + 1, parameter.Attributes, parameter.Name));
                var generator = constructor.GetILGenerator();
                generator.Emit(OpCodes.Ldarg_0);
                // Argument 0 is this, so parameters are loaded from index 1. A base constructor
                // (string, int) yields ldarg.0, ldarg 1, ldarg 2, a call to the base constructor,
                // any extra IL from the action, then ret.
                parameterInfos.ForEach((_, i) => generator.Emit(OpCodes.Ldarg, i + 1));
                generator.Emit(OpCodes.Call, constructorInfo);
                initializationAction?.Invoke(generator);
                generator.Emit(OpCodes.Ret);
            }
        }

        /// <summary>
        /// A null property counts as not contained.
        /// </summary>
        public static bool IsContained(ModelProperty property)
        {
            return property != null && property.IsExtensionType && !property.IsByNameReference;
        }
    }
}
