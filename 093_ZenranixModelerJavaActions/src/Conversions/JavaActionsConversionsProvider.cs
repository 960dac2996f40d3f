/*
 * Defines one-time project conversions that move Java action data from old stored fields into
 * newer model shapes, plus the provider that lists them. Most conversions visit every storage
 * object of one type, copy or derive a value from an Old* field into its replacement, clear the
 * old field, then call FixIDs on the changed object. DataTypeToMxTypeConversion fills OldJavaType,
 * and ParameterMxTypeToBasicTypeConversion later reads and clears it, so the provider lists them
 * in that order. The legacy-generation step checks the project's conversion markers for the
 * settings-removal conversion's name to decide how to set each action's flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeActions.Conversions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using ServiceAttribute = Zenranix.Modeler.Utility.ServiceAttribute;

namespace Zenranix.Modeler.JavaActions.Conversions
{
	/// <summary>
	/// Converts Data types to Mx types.
	/// </summary>
	internal class DataTypeToMxTypeConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "DataTypeToMxTypeConversion";
			}
		}
		
		public override void Convert(IProject project)
		{
			foreach (JavaAction javaAction in project.GetAllStorageObjects<JavaAction>())
			{
				ConvertJavaAction(javaAction);
				// FixIDs runs after the action's parameters and type parameters have been
				// rewritten, so it sees the newly created objects.
				FixIDs(javaAction);
			}
		}
		
		internal void ConvertJavaAction(JavaAction javaAction)
		{
			javaAction.ReturnType = DataTypeUtil.ToMxType(javaAction.OldReturnType);

			// Counter that names the type parameters made for Object parameters: the first gets
			// "TypeParameter", the second "TypeParameter_2", the third "TypeParameter_3"; other
			// parameters do not advance it.
			int weakTypePotential = 1;
			foreach (JavaActionParameter param in javaAction.Parameters.OfType<JavaActionParameter>())
			{
				MxType type;
				if (param.OldType.Kind == DataTypeKind.Object)
				{
					// Object parameters are converted to an anonymous parameterized entity type
					const string stem = "TypeParameter";
					string number = weakTypePotential > 1 ? string.Format("_{0}", weakTypePotential) : "";
					weakTypePotential++;
					TypeParameter typePara = new TypeParameter(javaAction, stem + number);
					javaAction.TypeParameters.Add(typePara);
					// The parameter's type points at the new type parameter rather than at a
					// concrete entity; the first argument is passed as null.
					type = new ParameterizedEntityType(null, typePara);
				}
				else
				{
					type = DataTypeUtil.ToMxType(param.OldType);
				}
				// The result is parked in OldJavaType, which ParameterMxTypeToBasicTypeConversion
				// later wraps into Type and then clears.
				param.OldJavaType = type;
			}
		}
	}

	/// <summary>
	/// Converts ParameterMxTypes to BasicTypes.
	/// </summary>
	internal class ParameterMxTypeToBasicTypeConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ParameterMxTypeToBasicTypeConversion";
			}
		}
		
		public override void Convert(IProject project)
		{
			foreach (JavaAction javaAction in project.GetAllStorageObjects<JavaAction>())
			{
				ConvertJavaAction(javaAction);
				FixIDs(javaAction);
			}
		}
		
		internal void ConvertJavaAction(JavaAction javaAction)
		{
			foreach (JavaActionParameter param in javaAction.Parameters.OfType<JavaActionParameter>())
			{
				param.Type = new BasicParameterType(param, param.OldJavaType);
				// Clearing OldJavaType after wrapping leaves Type as the only place the
				// parameter's type is held.
				param.OldJavaType = null;
			}
		}
	}

	/// <summary>
	/// Converts ParameterMappingArguments to BasicCodeActionParameterValues.
	/// </summary>
	internal class ParameterMappingArgumentToBasicValueConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ParameterMappingArgumentToBasicValueConversion";
			}
		}
		
		public override void Convert(IProject project)
		{
			foreach (JavaActionParameterMapping param in project.GetAllStorageObjects<JavaActionParameterMapping>())
			{
				// The old argument is wrapped into the new value object and the old field is
				// cleared, so the argument is held only in Value.
				param.Value = new BasicCodeActionParameterValue(param, param.OldArgument);
				param.OldArgument = null;
				FixIDs(param);
			}
		}
	}

	/// <summary>
	/// Converts JavaActionCallActions VariableName property to the corresponding bool UseReturnVariable.
	/// </summary>
	internal class OptionalReturnValueConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "OptionalReturnValueConversion";
			}
		}

		public override void Convert(IProject project)
		{
			foreach (JavaActionCallAction javaActionCallAction in project.GetAllStorageObjects<JavaActionCallAction>())
			{
				// Only call actions with a null or empty variable name are changed; all others
				// keep their current UseReturnVariable value.
				if (string.IsNullOrEmpty(javaActionCallAction.VariableName))
				{
					javaActionCallAction.UseReturnVariable = false;
				}
			}
		}
	}

	/// <summary>
	/// Converts the Java code generation mode to legacy mode when there are significant differences in the new java code generation.
	/// </summary>
	internal class LegacyCodeGenerationModeJavaActionConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "LegacyCodeGenerationModeJavaActionConversion";
			}
		}

		public override void Convert(IProject project)
		{
			// True when the project's conversion markers include the name of
			// RemoveJavaActionsSettingsConversion; the same value then applies to every Java
			// action in the loop below.
			var apiVersionChangeApplied = project.ProjectConversion.Markers.Any(x => x.Name == "RemoveJavaActionsSettingsConversion");

			foreach (var javaAction in project.GetAllStorageObjects<JavaAction>())
			{
				if (apiVersionChangeApplied)
				{
					// Via API version conversion, the new generation mode is already enabled
					javaAction.UseLegacyCodeGeneration = false;
				}
				else
				{
					// New behaviour corrects parameter names and we want to keep the behaviour stable.
					// for that reason we set the project setting to legacy mode when this was identified as a problem.
					javaAction.UseLegacyCodeGeneration = FieldNameProvider.RequiresParameterNameCorrection(project, javaAction.Parameters);
				}
			}
		}
	}

	internal class RemoveJavaActionsSettingsConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "RemoveJavaActionsSettingsConversion"; }
		}

		public override void Convert(IProject project)
		{
			// Returns early when the project has no settings document, so project.Settings is not
			// touched at all.
			if (!project.ProjectDocuments.OfType<IProjectSettings>().Any())
			{
				// Project settings already removed by other conversion
				return;
			}

			// Nothing is removed unless an OldJavaActionsSettings part was actually loaded into
			// the settings.
			if (!project.Settings.SettingsParts.Any(sp => sp is OldJavaActionsSettings))
			{
				// No legacy settings parsed
				return;
			}

			var oldJavaActionsSettings = project.Settings.GetPart<OldJavaActionsSettings>();
			project.Settings.SettingsParts.Remove(oldJavaActionsSettings);
		}
	}

	/// <summary>
	/// The ModelClass names tie this empty part to stored settings data, which
	/// RemoveJavaActionsSettingsConversion looks for and removes.
	/// </summary>
	[ModelClass("Settings", "JavaActionsSettings")]
	[Obsolete]
	public class OldJavaActionsSettings : ProjectSettingsPart
	{
		public OldJavaActionsSettings(IProjectSettings container) : base(container) {}
	}

	[Service]
	internal class JavaActionsConversionsProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions
		{
			get
			{
				// A new array of fresh conversion instances is built on each read; the data-type
				// step comes before the step that consumes OldJavaType.
				return new IOneTimeConversion[]
					{
						new DataTypeToMxTypeConversion(),
						new ParameterMxTypeToBasicTypeConversion(),
						new ParameterMappingArgumentToBasicValueConversion(),
						new OptionalReturnValueConversion(),
						new LegacyCodeGenerationModeJavaActionConversion(),
						new RemoveJavaActionsSettingsConversion(),
						new TypedToStringTemplateParameterValueConversion()
					};
			}
		}

		public int Weight
		{
			get { return 0; }
		}
	}
}
