/*
 * Project settings part holding one undo-aware flag, which says whether Java action parameter
 * names get postfixes in generated code; it defaults to false. As a checkable part, it reports a
 * deprecation warning when the flag is on and the postfixes generation option was specified.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("Settings", "JavaActionsSettings")]
	[FocusObject]
	public sealed class JavaActionsSettings : ProjectSettingsPart, ICheckable, IJavaActionsSettings
	{
		public const bool DEFAULT_GENERATE_POSTFIXES_FOR_PARAMETERS = false;

		private readonly UndoAware<bool> _generatePostfixesForParameters;

		[ModelProperty("GeneratePostfixesForParameters", RetentionType.OptimizePerformance)]
		public bool GeneratePostfixesForParameters
		{
			get
			{
				return _generatePostfixesForParameters.Value;
			}
			set
			{
				_generatePostfixesForParameters.Value = value;
			}
		}

		public void Check(IProblemsInfo problems)
		{
			// The warning needs both conditions, so a project with the flag on raises nothing when
			// the option is not given.
			if (ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<PostfixesGenerationOption>() && GeneratePostfixesForParameters)
			{
				problems.AddDeprecation("The option to make Java action parameter names unique in generated code is deprecated and will be removed in a future version. Please disable this option.").At(this);
			}
		}

		public JavaActionsSettings(IProjectSettings container)
			: base(container)
		{
			_generatePostfixesForParameters = new UndoAware<bool>(this, false);
		}
	}
}
