/*
 * Builds an identifier type for each identifiable model class in two passes.
 * GenerateIdentifierBuilders only defines empty, named types, so that other generated code can
 * refer to them early. Generate is called later for each class with the finished model types. It
 * picks the base class and copies its constructors, and for classes with a parent it also emits a
 * scope method and a static FromString factory before completing the type. The parent chain set on
 * ModelClass decides both the base class and the ancestor identifier types built into FromString.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Zenranix.Modeler.ExtensionLoader.Model;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ExtensionLoader
{
    public static class IdentifierGenerator
    {
        /// <summary>
        /// A non-public static generic factory on Common.Identifier, closed over each generated
        /// identifier type inside FromString.
        /// </summary>
        private static readonly MethodInfo fromStringMethod = typeof(Common.Identifier).GetMethod("FromString", BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly ConstructorInfo fromStorageConstructorInfo = typeof(FromStorageAttribute).GetConstructor(Array.Empty<Type>());
        public static Dictionary<Type, TypeBuilder> GenerateIdentifierBuilders(ModuleBuilder moduleBuilder, IEnumerable<ModelClass> modelClasses)
        {
            var identifierBuilders = new Dictionary<Type, TypeBuilder>();
            foreach (var modelClass in modelClasses)
            {
                // Named after the class, so Foo becomes FooIdentifier; Add throws if two classes
                // share an interface type.
                var identifierBuilder = moduleBuilder.DefineType(modelClass.Name + "Identifier", TypeAttributes.Public | TypeAttributes.BeforeFieldInit);
                identifierBuilders.Add(modelClass.InterfaceType, identifierBuilder);
            }

            return identifierBuilders;
        }

        public static Type Generate(Dictionary<Type, TypeBuilder> identifierBuilders, Dictionary<ModelClass, Type> modelTypes, ModelClass modelClass, Type modelType)
        {
            var identifierBuilder = identifierBuilders[modelClass.InterfaceType];
            // Root classes derive from the document base. Contained classes derive from the
            // element base, which also takes the parent's model type, so the parent must already
            // be present in modelTypes.
            var identifierBaseType = modelClass.Parent == null
            ? typeof(ExtensionDocumentIdentifierBase<>).MakeGenericType(modelType)
            : typeof(ExtensionElementIdentifierBase<,>).MakeGenericType(modelType, modelTypes[modelClass.Parent]);
            identifierBuilder.SetParent(identifierBaseType);
            GeneratorUtils.GenerateBaseTypeConstructors(identifierBuilder, identifierBaseType);

            if (modelClass.Parent != null)
            {
                GenerateGetObjectsInSameScopeMethod(modelTypes, modelClass, modelType, identifierBuilder);
                GenerateFromStringMethod(identifierBuilders, modelClass, identifierBuilder);
            }

            return identifierBuilder.CreateTypeInfo();
        }

        private static void GenerateGetObjectsInSameScopeMethod(Dictionary<ModelClass, Type> modelTypes, ModelClass modelClass, Type modelType, TypeBuilder identifierBuilder)
        {
            var parentModelType = modelTypes[modelClass.Parent];
            var listType = typeof(List<>).MakeGenericType(modelType);
            var listConstructor = listType.GetConstructor(new Type[0]);
            var addMethod = listType.GetMethod("Add", new[] { modelType });
            var getParentPropertyMethod = parentModelType.GetMethod("get_" + modelClass.ParentProperty.Name, BindingFlags.Public | BindingFlags.Instance);

            // Defines a protected virtual GetObjectsInSameScope(parent) that returns this class's
            // objects held by the given parent through ParentProperty; argument 1 is the parent
            // because argument 0 is this.
            var methodBuilder = identifierBuilder.DefineMethod("GetObjectsInSameScope", MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig, typeof(IEnumerable<>).MakeGenericType(modelType), new[] { parentModelType });
            
            var iLGenerator = methodBuilder.GetILGenerator();

            // For a list property, the getter's result is returned directly as the sequence.
            if (modelClass.ParentProperty.IsList)
            {
                iLGenerator.Emit(OpCodes.Ldarg_1);
                iLGenerator.Emit(OpCodes.Callvirt, getParentPropertyMethod);
                iLGenerator.Emit(OpCodes.Ret);
                return;
            }

            // For a single value the stack holds the list, a copy of it, then the parent. The
            // getter replaces the parent with the value, and Add consumes the copy and the value.
            // That leaves the list, now holding one item, to be returned.
            iLGenerator.Emit(OpCodes.Newobj, listConstructor);
            iLGenerator.Emit(OpCodes.Dup);
            iLGenerator.Emit(OpCodes.Ldarg_1);
            iLGenerator.Emit(OpCodes.Callvirt, getParentPropertyMethod);
            iLGenerator.Emit(OpCodes.Callvirt, addMethod);
            iLGenerator.Emit(OpCodes.Ret);
        }

        private static void GenerateFromStringMethod(Dictionary<Type, TypeBuilder> identifierBuilders, ModelClass modelClass, TypeBuilder identifierBuilder)
        {
            var listType = typeof(List<Type>);
            // FamANDAssem (2) combined with Family (4) gives 6, which is FamORAssem, so the
            // factory is protected internal; it takes the stored string and returns the identifier
            // type.
            var methodBuilder = identifierBuilder.DefineMethod("FromString", MethodAttributes.FamANDAssem | MethodAttributes.Family| MethodAttributes.Static | MethodAttributes.HideBySig, identifierBuilder, new[] { typeof(string) });
            var customAttributeBuilder = new CustomAttributeBuilder(fromStorageConstructorInfo, Array.Empty<object>());
            methodBuilder.SetCustomAttribute(customAttributeBuilder);
            var iLGenerator = methodBuilder.GetILGenerator();
      

            // create the path
            iLGenerator.Emit(OpCodes.Ldarg_0);
            // The string argument stays on the stack beneath this list until the final call
            // consumes both.
            iLGenerator.Emit(OpCodes.Newobj, listType.GetConstructor(Array.Empty<Type>()));


            var parentIdentifiers = GetParentIdentifiers(identifierBuilders, modelClass.Parent);
            // GetParentIdentifiers lists the nearest ancestor first and ModuleIdentifier last, so
            // the reverse loop adds them outermost first. For C inside B inside root A, the array
            // becomes ModuleIdentifier, AIdentifier, BIdentifier.
            for (var i = parentIdentifiers.Count - 1; i >= 0; i--)
            {
                // Dup keeps the list on the stack, because List.Add returns nothing.
                iLGenerator.Emit(OpCodes.Dup);
                iLGenerator.Emit(OpCodes.Ldtoken, parentIdentifiers[i]);
                iLGenerator.Emit(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle"));
                iLGenerator.Emit(OpCodes.Callvirt, listType.GetMethod("Add"));
            }
        

            iLGenerator.Emit(OpCodes.Callvirt, listType.GetMethod("ToArray"));

            // Calls Identifier.FromString closed over this identifier type, passing the string and
            // the ancestor type array.
            iLGenerator.Emit(OpCodes.Call, fromStringMethod.MakeGenericMethod(identifierBuilder));
            iLGenerator.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// Recurses up the Parent chain, appending each ancestor's identifier builder and finally
        /// ModuleIdentifier when the chain ends. Every ancestor must be identifiable, or the
        /// dictionary lookup throws.
        /// </summary>
        private static IList<Type> GetParentIdentifiers(IReadOnlyDictionary<Type, TypeBuilder> identifierBuilders, ModelClass modelClass, IList<Type> parentIds = null)
        {
            var list = parentIds ?? new List<Type>();
            if (modelClass != null)
            {
                list.Add(identifierBuilders[modelClass.InterfaceType]);
                GetParentIdentifiers(identifierBuilders, modelClass.Parent, list);
            } else
            {
                list.Add(typeof(ModuleIdentifier));
            }
            return list;
        }
    }
}
