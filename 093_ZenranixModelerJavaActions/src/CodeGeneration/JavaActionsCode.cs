/*
 * Generates the Java source for each Java action by filling the JavaAction template. The base
 * class calls GetManualCode to obtain the hand-written part. Three system actions get fixed bodies
 * built in code, and every other action's manual code is read from its existing file. BuildData
 * then combines the action, its module and that manual code into an anonymous object for the
 * template. Imports from the manual code are merged with the ones the template always needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    internal class JavaActionsCode : ActionsCode<IJavaAction>
    {
        /// <summary>
        /// These identifiers mark system-module actions whose bodies are produced here rather than
        /// read from disk.
        /// </summary>
        private static readonly JavaActionIdentifier activateLicenseJavaId = new JavaActionIdentifier(SystemModule.ModuleId, "ActivateLicenseJava");
        private static readonly JavaActionIdentifier resetLicenseJavaId = new JavaActionIdentifier(SystemModule.ModuleId, "ResetLicenseJava");
        private static readonly JavaActionIdentifier verifyPasswordId = new JavaActionIdentifier(SystemModule.ModuleId, "VerifyPassword");

        /// <summary>
        /// GetImports drops any kept import line that starts with one of these prefixes, so "import
        /// com.zenranix.modules.reporting.X;" is removed while other imports survive.
        /// </summary>
        private static readonly HashSet<string> obsoleteImportPrefixes = new HashSet<string>
        {
            "import com.zenranix.modules.reporting."
        };

        private readonly IFieldNameProvider fieldNameProvider;

        protected override string Template => Templates.JavaAction;

        public JavaActionsCode([NotNull] IProject project, [NotNull] ITemplateWriter templateWriter, [NotNull] IFieldNameProvider fieldNameProvider, [NotNull] IManualCodeFactory manualCodeFactory, [NotNull] IFileSystem fileSystem, IJavaActionFileInfo javaActionFileInfo)
            : base(project, fileSystem, templateWriter, manualCodeFactory, javaActionFileInfo)
        {
            this.fieldNameProvider = fieldNameProvider ?? throw new ArgumentNullException(nameof(fieldNameProvider));
        }

        protected override IManualCode GetManualCode(IJavaAction action, string javaActionFilePath)
        {
            // Each identifier is resolved in the context of the action and compared to it, and the
            // first match wins. An action that matches none falls through to reading its file, so
            // user-edited code in other actions is kept.
            if (action.Equals(activateLicenseJavaId.Resolve(action)))
                return GetActivateLicenseCode();
            if (action.Equals(resetLicenseJavaId.Resolve(action)))
                return GetResetLicenseCode();
            if (action.Equals(verifyPasswordId.Resolve(action)))
                return GetVerifyPasswordCode();
            return manualCodeFactory.CreateFromFile(javaActionFilePath);
        }

        private IManualCode GetActivateLicenseCode()
        {
            // The second import uses the UserLimitation entity's resolved Java name, so the body
            // below can refer to UserLimitation by its short name.
            var imports = new List<string>
            {
                "import com.zenranix.core.Core;",
                "import " + SystemModule.UserLimitationId.Resolve(null).JavaQualifiedName() + ";"
            };
            // Each line starts with two tabs to sit inside the generated method body, and it
            // refers to a field named licenseInformation in the generated class.
            var userCode = new List<string>
            {
                "\t\taddRefreshClass(UserLimitation.getType());",
                "\t\treturn Core.activateLicense(licenseInformation.getZenranixObject());"
            };
            return manualCodeFactory.Create(imports, userCode);
        }

        private IManualCode GetResetLicenseCode()
        {
            var imports = new List<string> { "import com.zenranix.core.Core;" };
            // The license object's id is reported for refresh after the reset, and the action
            // always returns true.
            var userCode = new List<string>
            {
                "\t\tCore.resetLicense(licenseInformation.getZenranixObject());",
                "\t\taddRefreshObjectFeedback(licenseInformation.getZenranixObject().getId());",
                "\t\treturn true;"
            };
            return manualCodeFactory.Create(imports, userCode);
        }

        private IManualCode GetVerifyPasswordCode()
        {
            var imports = new List<string>
            {
                "import com.zenranix.core.Core;",
                "import com.zenranix.systemwideinterfaces.core.IUser;"
            };
            // Checking user for null first means an unknown user name yields false instead of
            // calling authenticate with no user.
            var userCode = new List<string>
            {
                "\t\tIUser user = Core.getUser(getContext(), userName);",
                "\t\treturn user != null && Core.authenticate(getContext(), user, password);"
            };
            return manualCodeFactory.Create(imports, userCode);
        }

        protected override object BuildData(IJavaAction action, IModule module, IManualCode manualCode)
        {
            // The result is indexed by each parameter below, so it needs an entry for every
            // parameter of the action.
            var fieldNames = fieldNameProvider.GetFieldNames(project, action, action.Parameters);
            // LicenseInformation splits the sanitized documentation on Environment.NewLine. Empty
            // documentation still gives one empty line, so HasLicenseInformation is computed
            // separately from the raw text.
            return new
            {
                Package = module.GetModulePackage() + ".actions",
                Imports = GetImports(action, manualCode),
                LicenseInformation = action.Documentation.SanitizeJavadoc().Split(
                    new[] { Environment.NewLine },
                    StringSplitOptions.None
                ),
                HasLicenseInformation = action.Documentation != string.Empty,
                Name = action.Name,
                HasArguments = action.Parameters.Any(),
                JavaParameterArguments = action.Parameters.Select(
                    parameter =>
                    {
                        // Each parameter's type is classified once, and the flags and Java names
                        // the template needs are derived from it.
                        var mxType = parameter.Type.GetMxType();
                        var enumerationType = mxType as EnumerationType;
                        var entityParameterType = mxType as ConcreteEntityType;
                        var listType = mxType as ListType;
                        // For a list of a concrete entity such as Order, entityParameterType is
                        // null, so the id comes from the list's element type. That gives
                        // IsListParameter true, IsEntityParameter false and EntityType set to
                        // Order's qualified name. For other types entityId stays null and
                        // EntityType is empty.
                        var entityId = entityParameterType?.EntityId ?? (listType?.Parameter as ConcreteEntityType)?.EntityId;
                        var isList = listType?.Parameter is ConcreteEntityType;
                        var isEntity = entityParameterType != null;
                        return new
                        {
                            IsEntityParameter = isEntity,
                            IsListParameter = isList,
                            IsEntityArguments = isEntity || isList,
                            IsEnumParameter = enumerationType != null,
                            ParameterJavaType = mxType.ToJavaTypeName(false),
                            ArgumentJavaType = mxType.ToJavaTypeName(true),
                            FieldName = fieldNames[parameter],
                            EnumType = enumerationType?.EnumerationId.Resolve(parameter).JavaQualifiedName() ?? "",
                            EntityType = entityId != null ? entityId.Resolve(parameter).JavaQualifiedName() : "",
                        };
                    }
                ),
                ReturnJavaType = action.ReturnType.ToJavaTypeName(false),
                UserCodeSpecified = manualCode.UserCode.Any(),
                ImplementationJavaCode = manualCode.UserCode,
                ExtraJavaCode = manualCode.ExtraCode
            };
        }

        private static IEnumerable<string> GetImports(ICodeAction action, IManualCode manualCode)
        {
            var imports = new HashSet<string>();
            // Imports that are still current are copied first, and the HashSet removes duplicates
            // with the fixed imports added next.
            imports.AddRange(manualCode.Imports.Where(oldImport => !obsoleteImportPrefixes.Any(oldImport.StartsWith)));
            imports.Add("import com.zenranix.systemwideinterfaces.core.IContext;");
            imports.Add("import com.zenranix.webui.CustomJavaAction;");
            // IZenranixObject is imported when any parameter or the return type is an entity or a
            // list, which covers the object types used in the template.
            if (action.Parameters.Select(p => p.Type.GetMxType()).Any(IsEntityOrListType) || IsEntityOrListType(action.ReturnType))
                imports.Add("import com.zenranix.systemwideinterfaces.core.IZenranixObject;");
            return imports;
        }

        /// <summary>
        /// Matches any entity type or any list, whatever the list's element type.
        /// </summary>
        private static bool IsEntityOrListType(MxType type)
        {
            return type is EntityType || type is ListType;
        }
    }
}
