/*
 * Produces the Java source for a Java action by supplying the template name, the manual code and
 * the template data to the ActionCodeGenerator base class. GetManualCode takes the code of a
 * system action from its provider and otherwise reads the existing action file. BuildData combines
 * unique field names, per-parameter metadata from the first matching registered provider, an
 * import set merged from the manual code, the documentation lines, the Java return type and the
 * user code into one anonymous object for the JavaAction template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using ConcreteEntityType = Zenranix.Modeler.CodeActions.ConcreteEntityType;
using EntityType = Zenranix.Modeler.CodeActions.EntityType;
using EnumerationType = Zenranix.Modeler.CodeActions.EnumerationType;
using ListType = Zenranix.Modeler.CodeActions.ListType;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [Service]
    internal class JavaActionCodeGenerator : ActionCodeGenerator<IJavaAction>, IJavaActionCodeGenerator
    {
        private readonly IFieldNameProvider fieldNameProvider;
        private readonly ISystemActionsCodeProvider systemActionsCodeProvider;
        private readonly IEnumerable<IParameterTypeJavaMetadataProvider> parameterMetadataProviders;

        public JavaActionCodeGenerator(
            [NotNull] ITemplateWriter templateWriter,
            [NotNull] IFieldNameProvider fieldNameProvider,
            [NotNull] IManualCodeFactory manualCodeFactory,
            [NotNull] IFileSystem fileSystem,
            IJavaActionFileInfo javaActionFileInfo,
            ISystemActionsCodeProvider systemActionsCodeProvider,
            IEnumerable<IParameterTypeJavaMetadataProvider> parameterMetadataProviders)
            : base(fileSystem, templateWriter, manualCodeFactory, javaActionFileInfo)
        {
            // Only the field name provider is null-checked here; a null value fails at
            // construction rather than when code is generated.
            this.fieldNameProvider = fieldNameProvider ?? throw new ArgumentNullException(nameof(fieldNameProvider));
            this.systemActionsCodeProvider = systemActionsCodeProvider;
            this.parameterMetadataProviders = parameterMetadataProviders;
        }

        protected override string Template => Templates.JavaAction;

        protected override IManualCode GetManualCode(IJavaAction action, string javaActionFilePath)
        {
            // System actions take their manual code from the provider, and the file at
            // javaActionFilePath is not read for them.
            return systemActionsCodeProvider.IsSystemAction(action)
                ? systemActionsCodeProvider.GetManualCode(action)
                : manualCodeFactory.CreateFromFile(javaActionFilePath);
        }

        protected override object BuildData(IProject project, IJavaAction action, IModule module, IManualCode manualCode)
        {
            // The actions go into the module package with ".actions" appended.
            var ns = CodeGenerationUtil.GetModulePackage(module) + ".actions";

            // This throws ArgumentException when two parameters share a name, before any metadata
            // is looked up.
            var allFieldNames = fieldNameProvider.GetFieldNames(project, action.Parameters);
            
            // Pairs each parameter's field name with its metadata. The list is materialized so the
            // providers run once per parameter and the count is known for IsLast.
            var parametersInfo = (from p in action.Parameters
                                 let name = allFieldNames[p]
                                 let type = GetParameterMetadata(p)
                                 select (name, type)).ToList();
            
            // IsLast is true only for the final parameter. With three parameters, index 2
            // satisfies 2 + 1 == 3.
            var parameters = parametersInfo.Select((info, index) =>
                                                       ConvertMetadataToTemplateData(info.name,
                                                                                     info.type,
                                                                                     index + 1 == parametersInfo.Count))
                                           .ToList();
            
            // The imports depend on the parameter metadata and the return type, so this runs after
            // all metadata is known.
            var imports = GetImports(action, parametersInfo.Select(i => i.type), manualCode);
            var documentationLines = CodeGenerationUtil.GetDocumentationLines(action);
            
            // The return type is rendered with useProxyType false, so an entity return becomes
            // IZenranixObject and an enumeration becomes String.
            return new
            {
                Namespace = ns,
                Imports = imports,
                DocumentationLines = documentationLines,
                AnyDocumentationLines = documentationLines.Any(),
                ActionName = action.Name,
                AnyParameters = parameters.Any(),
                Parameters = parameters,
                ReturnType = action.ReturnType.ToJavaTypeName(false),
                AnyUserCode = manualCode.UserCode.Any(),
                UserCode = manualCode.UserCode,
                UserCodeSeparator = manualCode.ExtraCode
            };
        }

        /// <summary>
        /// The first provider whose IsFor accepts the type wins, so the order of the injected
        /// providers decides any overlap. A type with no provider stops generation with
        /// InvalidOperationException.
        /// </summary>
        private IParameterTypeMetadata GetParameterMetadata(ICodeActionParameter parameter)
        {
            ParameterType type = parameter.Type;
            var provider = parameterMetadataProviders.FirstOrDefault(x => x.IsFor(type));

            if (provider == null)
            {
                throw new InvalidOperationException("Metadata provider is not registered for " + type.TypeAndName());
            }

            return provider.Create(type);
        }

        /// <summary>
        /// Flattens the metadata into the template model. IsAnyConcreteObjectType combines the
        /// single-object and list cases for the template.
        /// </summary>
        private static object ConvertMetadataToTemplateData(string parameterName, IParameterTypeMetadata metadata, bool isLast)
        {
            return new
            {
                metadata.IsConcreteObject,
                metadata.IsConcreteObjectList,
                IsAnyConcreteObjectType = metadata.IsConcreteObject || metadata.IsConcreteObjectList,
                metadata.IsParameterizedType,
                metadata.IsEnumeration,
                metadata.JavaType,
                metadata.JavaProxyType,
                ParameterName = parameterName,
                ParameterNameLowerCaseFirst = parameterName.LowerCaseFirst(),
                metadata.EnumerationName,
                metadata.EntityName,
                IsLast = isLast
            };
        }
        
        /// <summary>
        /// Imports in existing manual code that start with any of these prefixes are dropped on
        /// each regeneration.
        /// </summary>
        private static readonly HashSet<string> obsoleteImportPrefixes = new HashSet<string>()
        {
            "import com.zenranix.modules.reporting.",
            "import com.zenranix.webui.CustomJavaAction"
        };
        /// <summary>
        /// The imports kept from manual code are merged with the fixed imports in a set, so an
        /// import already present in the manual code is not written twice.
        /// </summary>
        private static IEnumerable<string> GetImports(ICodeAction action, IEnumerable<IParameterTypeMetadata> parameters, IManualCode manualCode)
        {
            var result = new HashSet<string>();
            result.AddRange(manualCode.Imports.Where(oldImport => !obsoleteImportPrefixes.Any(oldImport.StartsWith)));
            result.Add("import com.zenranix.systemwideinterfaces.core.IContext;");
            // IZenranixObject is needed whenever a parameter or the return type is written as that
            // raw Java type.
            if (parameters.Any(x => x.IsConcreteObject || x.IsConcreteObjectList || x.IsParameterizedType) || IsEntityOrListType(action.ReturnType))
            {
                result.Add("import com.zenranix.systemwideinterfaces.core.IZenranixObject;");
            }
            result.Add("import com.zenranix.systemwideinterfaces.core.UserAction;");
            return result;
        }

        /// <summary>
        /// True when the return type is an entity or a list. With useProxyType false, lists always
        /// render with IZenranixObject elements.
        /// </summary>
        private static bool IsEntityOrListType(MxType type)
        {
            return type is EntityType || type is ListType;
        }
    }
}
