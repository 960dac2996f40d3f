/*
 * Generates one Java source file for each Java action document in every Java action module by
 * filling the JavaAction template. GenerateJava processes the module and action pairs in parallel;
 * for each pair it creates the module's actions directory and writes the file. GetManualCode
 * returns fixed bodies for three System module actions; for any other action it reads manual code
 * from the existing target file, so user code and imports carry over into the regenerated file.
 * BuildData turns each parameter's type into flags and Java type names, and GetImports merges the
 * manual imports with fixed ones. The static helpers expose the same directory layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
	class ActionsCode
	{
		/// <summary>
		/// These three System module actions get hard-coded bodies instead of code read from their
		/// files.
		/// </summary>
		static readonly JavaActionIdentifier activateLicenseJavaId = new JavaActionIdentifier(SystemModule.ModuleId, "ActivateLicenseJava");
		static readonly JavaActionIdentifier resetLicenseJavaId = new JavaActionIdentifier(SystemModule.ModuleId, "ResetLicenseJava");
		static readonly JavaActionIdentifier verifyPasswordId = new JavaActionIdentifier(SystemModule.ModuleId, "VerifyPassword");

		/// <summary>
		/// This subdirectory is created under each module's Java directory and is also the middle
		/// element returned by GetJavaActionNameParts.
		/// </summary>
		private const string ACTIONS_DIRECTORY_NAME = "actions";

		[NotNull]
		private readonly IProject project;
		[NotNull]
		private readonly ITemplateWriter templateWriter;
		[NotNull]
		private readonly IFieldNameProvider fieldNameProvider;
		[NotNull]
		private readonly IManualCodeFactory manualCodeFactory;
		[NotNull]
		private readonly IFileSystem fileSystem;

		// The package prefixes of imports below are obsolete, and should not be included in build.
		private static readonly HashSet<string> obsoleteImportPrefixes = new HashSet<string>
		{
			"import com.zenranix.modules.reporting."
		};

		public ActionsCode(
			[NotNull] IProject project,
			[NotNull] ITemplateWriter templateWriter,
			[NotNull] IFieldNameProvider fieldNameProvider,
			[NotNull] IManualCodeFactory manualCodeFactory,
			[NotNull] IFileSystem fileSystem)
		{
			if (project == null) throw new ArgumentNullException("project");
			if (templateWriter == null) throw new ArgumentNullException("templateWriter");
			if (fieldNameProvider == null) throw new ArgumentNullException("fieldNameProvider");
			if (manualCodeFactory == null) throw new ArgumentNullException("manualCodeFactory");
			if (fileSystem == null) throw new ArgumentNullException("fileSystem");

			this.project = project;
			this.templateWriter = templateWriter;
			this.fieldNameProvider = fieldNameProvider;
			this.manualCodeFactory = manualCodeFactory;
			this.fileSystem = fileSystem;
		}

		internal void GenerateJava()
		{
			// Pairs run concurrently, so several actions of one module can call CreateDirectory
			// for the same path at the same time, and templateWriter and fileSystem are used from
			// several threads.
			Parallel.ForEach(
				project.GetModules(ModuleCategory.JavaActions).SelectMany(
					module => FolderUtil.GetDocuments<JavaAction>(module).Select(action => new Tuple<IModule, JavaAction>(module, action))),
				set =>
				{
					var directoryPath = Path.Combine(Locations.GetModuleJavaDirectory(set.Item1), ACTIONS_DIRECTORY_NAME);
					fileSystem.CreateDirectory(directoryPath);
					GenerateJavaActionFile(directoryPath, set.Item1, set.Item2);
				});
		}

		private void GenerateJavaActionFile(string actionsPath, IModule module, JavaAction action)
		{
			// The file name is the action's name plus ".java"; for example, an action "DoThing" is
			// written to actions/DoThing.java.
			string javaActionFilePath = Path.Combine(actionsPath, action.Name + ".java");
			// Manual code is read from the target path before WriteTemplate replaces that file, so
			// this order must stay.
			IManualCode manualCode = GetManualCode(action, javaActionFilePath);
			var data = BuildData(action, module, manualCode);
			templateWriter.WriteTemplate(javaActionFilePath, data, Templates.JavaAction);
		}

		private IManualCode GetManualCode(JavaAction action, string javaActionFilePath)
		{
			// Each identifier is resolved relative to the action and compared with it; the first
			// match chooses fixed code, and that action's file on disk is not read.
			if (action.Equals(activateLicenseJavaId.Resolve(action)))
			{
				return GetActivateLicenseCode();
			}
			else if (action.Equals(resetLicenseJavaId.Resolve(action)))
			{
				return GetResetLicenseCode();
			}
			else if (action.Equals(verifyPasswordId.Resolve(action)))
			{
				return GetVerifyPasswordCode();
			}

			return manualCodeFactory.CreateFromFile(javaActionFilePath);
		}

		private IManualCode GetActivateLicenseCode()
		{
			// The UserLimitation import comes from resolving the system identifier, so it follows
			// that entity's Java qualified name.
			var imports = new List<string>
			{
				"import com.zenranix.core.Core;",
				string.Format("import {0};", SystemModule.UserLimitationId.Resolve().JavaQualifiedName())
			};

			// Each code line starts with two tabs so it is indented inside the generated method
			// body.
			var code = new List<string>
			{
				"\t\taddRefreshClass(UserLimitation.getType());",
				"\t\treturn Core.activateLicense(licenseInformation.getZenranixObject());"
			};

			return manualCodeFactory.Create(imports, code);
		}

		private IManualCode GetResetLicenseCode()
		{
			var imports = new List<string>
			{
				"import com.zenranix.core.Core;"
			};

			var code = new List<string>
			{
				"\t\tCore.resetLicense(licenseInformation.getZenranixObject());",
				"\t\taddRefreshObjectFeedback(licenseInformation.getZenranixObject().getId());",
				"\t\treturn true;"
			};
			return manualCodeFactory.Create(imports, code);
		}

		private IManualCode GetVerifyPasswordCode()
		{
			var imports = new List<string>
			{
				"import com.zenranix.core.Core;",
				"import com.zenranix.systemwideinterfaces.core.IUser;"
			};

			var code = new List<string>
			{
				"\t\tIUser user = Core.getUser(getContext(), userName);",
				"\t\treturn user != null && Core.authenticate(getContext(), user, password);"
			};
			return manualCodeFactory.Create(imports, code);
		}

		private object BuildData(JavaAction action, IModule module, IManualCode manualCode)
		{
			// The field names are keyed by parameter and supply ParameterName below.
			var fieldNames = fieldNameProvider.GetFieldNames(project, action.Parameters);
			return new
			{
				PackageName = module.GetModulePackage() + ".actions",
				Imports = GetImports(action, manualCode),
				Documentation = action.Documentation.SanitizeJavadoc().Split(new[] { Environment.NewLine }, StringSplitOptions.None),
				HasDocumentation = action.Documentation != string.Empty,
				ClassName = action.Name,
				HasParameters = action.Parameters.Any(),
				Parameters = action.Parameters.Select(parameter =>
				{
					// Example: for a list of a concrete entity X, entityType is null, listType is
					// set, the entity id is X's, isList is true and isEntity is false. For a list
					// of anything that is not a concrete entity, both flags are false and the
					// entity name is "".
					var mxType = parameter.Type.GetMxType();
					var enumType = mxType as EnumerationType;
					var entityType = mxType as ConcreteEntityType;
					var listType = mxType as ListType;
					var parameterEntityId = entityType?.EntityId ?? (listType?.Parameter as ConcreteEntityType)?.EntityId;
					var isList = listType?.Parameter is ConcreteEntityType;
					var isEntity = entityType != null;

					return new
					{
						ParameterIsEnity = isEntity,
						ParameterIsList = isList,
						ParameterIsEntityOrList = isEntity || isList,
						ParameterIsEnum = enumType != null,
						ParameterType = mxType.ToJavaType(false),
						ParameterTypeAsObject = mxType.ToJavaType(true),
						ParameterName = fieldNames[parameter],
						ParameterEnumName = enumType != null ? enumType.EnumerationId.Resolve(parameter).JavaQualifiedName() : "",
						ParameterEntityName = parameterEntityId != null ? parameterEntityId.Resolve(parameter).JavaQualifiedName() : "",
					};
				}),
				ReturnType = action.ReturnType.ToJavaType(false),
				HasCustomCode = manualCode.UserCode.Any(),
				CustomCode = manualCode.UserCode,
				ExtraCode = manualCode.ExtraCode
			};
		}

		/// <summary>
		/// The HashSet removes duplicate import lines. IContext and CustomJavaAction are always
		/// imported, and IZenranixObject is imported when a parameter or the return type needs it.
		/// </summary>
		private static IEnumerable<string> GetImports(IJavaAction action, IManualCode manualCode)
		{
			var imports = new HashSet<string>();

			// Manual imports that start with an obsolete prefix are dropped; for example, "import
			// com.zenranix.modules.reporting.X;" is not kept.
			imports.AddRange(manualCode.Imports.Where(oldImport => !obsoleteImportPrefixes.Any(oldImport.StartsWith)));

			imports.Add("import com.zenranix.systemwideinterfaces.core.IContext;");
			imports.Add("import com.zenranix.webui.CustomJavaAction;");

			// This test accepts any EntityType or ListType, which is broader than the
			// ConcreteEntityType checks in BuildData.
			bool requireZenranixObjectImport = action.Parameters
				.Select(p => p.Type.GetMxType())
				.Any(IsEntityOrListType) || IsEntityOrListType(action.ReturnType);

			if (requireZenranixObjectImport)
			{
				imports.Add("import com.zenranix.systemwideinterfaces.core.IZenranixObject;");
			}

			return imports;
		}

		private static bool IsEntityOrListType(MxType type)
		{
			return type is EntityType || type is ListType;
		}

		/// <summary>
		/// Example: module "MyModule" and name "Act" give ["mymodule", "actions", "Act"].
		/// </summary>
		public static string[] GetJavaActionNameParts(IModule module, string name)
		{
			return new[] { module.Name.ToLowerInvariant(), ACTIONS_DIRECTORY_NAME, name };
		}

		/// <summary>
		/// The result is the action directory joined with name plus ".java", relative to the
		/// project or absolute depending on the flag.
		/// </summary>
		public static string GetActionFile(IModule module, string name, bool relativeToProjectDir)
		{
			return Path.Combine(GetActionDirectory(module, relativeToProjectDir), name + ".java");
		}

		public static string GetActionDirectory(IModule module, bool relativeToProjectDir)
		{
			return Path.Combine(Locations.GetModuleJavaDirectory(module, relativeToProjectDir),
					ACTIONS_DIRECTORY_NAME);
		}
	}
}
