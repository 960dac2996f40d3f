/*
 * Turns an extension metamodel into runtime types inside one shared dynamic module. First it
 * defines empty type builders for every model class and for each identifiable class's identifier,
 * so that properties can point to types that do not yet exist. Extension-typed properties are then
 * retyped to those builders, which also links each contained class to its parent. Next it
 * generates model types, builds identifiers from the finished model types, retypes by-name
 * reference properties to the finished identifiers, and emits a proxy for each model type. Reset
 * swaps in a fresh module for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExtensionLoader
{
    [Service]
    public class ExtensionMetamodelTypeGenerator : IExtensionMetamodelTypeGenerator
    {
        private const string ASSEMBLY_NAME = "ExtensionMetamodelDynamicAssembly";


        /// <summary>
        /// Created on first use and shared by every call until Reset replaces it.
        /// </summary>
        private static Lazy<ModuleBuilder> moduleBuilder = new Lazy<ModuleBuilder>(GenerateModuleBuilder);

        public List<(Type ProxyType, Type Type)> GenerateTypes(ExtensionMetamodel extensionMetamodel)
        {
            var modelTypeBuilders = 
                ModelTypeGenerator.GenerateModelTypeBuilders(moduleBuilder.Value, extensionMetamodel.Classes);
            var identifierBuilders =
                IdentifierGenerator.GenerateIdentifierBuilders(moduleBuilder.Value, extensionMetamodel.Classes.Where(modelClass => modelClass.IsIdentifiable));
            // Must run before ModelTypeGenerator.Generate and IdentifierGenerator.Generate, since
            // it sets the Parent links and the builder-based property types that those steps read.
            var extensionProperties = ReplaceExtensionTypesWithTypeBuilders(extensionMetamodel, identifierBuilders, modelTypeBuilders);
            var modelTypes = extensionMetamodel.Classes.ToDictionary(modelClass => modelClass,
                modelClass => ModelTypeGenerator.Generate(modelClass, modelTypeBuilders, identifierBuilders));
            // Identifiers are keyed by each class's interface type, which is the key
            // ReplaceTypeBuildersWithActualTypes looks up.
            var identifiers = modelTypes.Where(modelType => modelType.Key.IsIdentifiable).ToDictionary(type => type.Key.InterfaceType, type => IdentifierGenerator.Generate(identifierBuilders, modelTypes, type.Key, type.Value));
            ReplaceTypeBuildersWithActualTypes(extensionProperties, identifiers);

            // Returns one (proxy type, model type) pair per model class.
            return modelTypes.Select(type => (ProxyTypeGenerator.Generate(moduleBuilder.Value, type.Key, type.Value), type.Value)).ToList();
        }

        private static List<ModelProperty> ReplaceExtensionTypesWithTypeBuilders(ExtensionMetamodel extensionMetamodel, Dictionary<Type, TypeBuilder> identifierBuilders, Dictionary<Type, TypeBuilder> modelTypeBuilders)
        {
            var extensionProperties = new List<ModelProperty>();
            foreach (var modelClass in extensionMetamodel.Classes)
            {
                foreach (var property in modelClass.Properties.Where(property => property.IsExtensionType))
                {
                    TypeBuilder propertyType;
                    if (property.IsByNameReference)
                    {
                        // A by-name reference's declared type carries the referenced interface as
                        // its first generic argument; if that class is not identifiable, no
                        // builder exists and the null check below throws.
                        identifierBuilders.TryGetValue(property.Type.GenericTypeArguments.First(), out propertyType);
                    }
                    else
                    {
                        var type = property.IsList ? property.Type.GenericTypeArguments.First() : property.Type;
                        modelTypeBuilders.TryGetValue(type, out propertyType);

                        // A class whose interface is the value or element type of a non-reference
                        // extension property is contained by the current class; if several
                        // properties target it, the last one processed sets the link.
                        var childClass = extensionMetamodel.Classes.FirstOrDefault(_class => _class.InterfaceType == type);
                        if (childClass != null)
                        {
                            childClass.Parent = modelClass;
                            childClass.ParentProperty = property;
                        }
                    }

                    if (propertyType == null)
                    {
                        throw new Exception("Invalid property type " + modelClass.Name + "." + property.Name);
                    }
                    // Lists become IList of the builder, for example IList<ChildBuilder>; single
                    // values use the builder directly.
                    property.TypeInModelClass = property.IsList ? typeof(IList<>).MakeGenericType(propertyType) : propertyType;

                    extensionProperties.Add(property);
                }
            }

            return extensionProperties;
        }

        /// <summary>
        /// Only by-name references are revisited here; each now points at the finished identifier
        /// type in place of its builder, without list wrapping.
        /// </summary>
        private static void ReplaceTypeBuildersWithActualTypes(List<ModelProperty> extensionProperties, Dictionary<Type, Type> identifiers)
        {
            foreach (var property in extensionProperties.Where(property => property.IsByNameReference))
            {
                identifiers.TryGetValue(property.Type.GenericTypeArguments.First(), out var propertyType);

                if (propertyType == null)
                {
                    throw new Exception("Invalid property type " + property.Name);
                }

                property.TypeInModelClass = propertyType;
            }
        }

        private static ModuleBuilder GenerateModuleBuilder()
        {
            var assemblyName = new System.Reflection.AssemblyName(ASSEMBLY_NAME);
            // RunAndCollect lets the runtime unload the assembly once nothing references it, which
            // is what Reset counts on.
            var assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.RunAndCollect);
            return assemblyBuilder.DefineDynamicModule(ASSEMBLY_NAME);
        }

        public static void Reset()
        {
            // Create a new assemblyBuilder so that GC can clean the old one
            moduleBuilder = new Lazy<ModuleBuilder>(GenerateModuleBuilder);
        }
    }
}
