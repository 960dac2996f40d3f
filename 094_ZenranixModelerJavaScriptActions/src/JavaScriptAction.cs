/*
 * Represents a JavaScript action document: a named code action with a target platform, whose
 * parameters must be JavaScript action parameters and may all be optional. It keeps a generated
 * JavaScript file in step with the model, writing it on request and after a successful rename.
 * Services for unique names, file writing and file paths are resolved lazily from the service
 * locator on first use and shared by all instances. Validation adds two checks on top of the base
 * checks.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Client;
using DI = Zenranix.Modeler.Utility.DIContainer.ServiceLocator;

namespace Zenranix.Modeler.JavaScriptActions
{
	[ModelClass("JavaScriptActions", "JavaScriptAction", SdkName = "JavaScriptActions$JavaScriptAction")]
	[UIName("JavaScript action")]
	public sealed class JavaScriptAction : CodeAction, IJavaScriptAction
	{
		private static readonly Lazy<IUsagesProvider> usagesProvider =
			new Lazy<IUsagesProvider>(DI.ObsoleteResolve<IUsagesProvider>);

		private static readonly Lazy<IJavaScriptFilesProviderFactory> javaScriptFilesProviderFactory =
			new Lazy<IJavaScriptFilesProviderFactory>(DI.ObsoleteResolve<IJavaScriptFilesProviderFactory>);
		
		/// <summary>
		/// The identifier is rebuilt from the module and the current name on every access, so it
		/// follows renames.
		/// </summary>
		public JavaScriptActionIdentifier Identifier => new(GetModule().Identifier, Name);

		public const SupportedPlatform DEFAULT_PLATFORM = SupportedPlatform.All;
		private readonly UndoAware<SupportedPlatform> _platform;
		
		public override bool AllParametersCanBeOptional()
		{
			return true;
		}

		public override ICodeActionParameter CreateParameter()
		{
			// The new name starts from "Parameter" and is made unique against the existing
			// parameter names, with candidate identifiers built under this action.
			var parameterName = usagesProvider.Value.GetUniqueName(this.GetProject(), "Parameter",
				from p in this.Parameters select p.Name, name => new JavaScriptActionParameterIdentifier(Identifier, name));
			// A new parameter starts as a basic string-typed parameter.
			return new JavaScriptActionParameter(this, parameterName, new BasicParameterType(null, new StringType()));
		}

		public override bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
		{
			var result = base.ObsoleteRename(mode, newName, confirm);
			// A check only asks whether the rename may be made and never writes the file. Only a
			// successful rename made in any other mode regenerates it.
			if (result && mode != ActionMode.Check)
			{
				GenerateJavaScriptFile();
			}

			return result;
		}

		public void GenerateJavaScriptFile()
		{
			// A files provider is created for the owning project on each call, then asked to write
			// this action's file.
			var codeFilesProvider = javaScriptFilesProviderFactory.Value.CreateCodeFilesProvider(this.GetProject());
			codeFilesProvider.WriteFile(this);
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// If any parameter is not a JavaScriptActionParameter, a single CE6018 error is
			// attached to the action.
			if (!Parameters.All(p => p is JavaScriptActionParameter))
			{
				problems.AddError(ProblemDescriptions.CE6018__JAVASCRIPT_ACTION_CAN_ONLY_HAVE_JAVASCRIPT_ACTION_PARAMETERS).At(this);
			}

            // The documentation text goes through the shared Java comment check, and any problem
            // it returns becomes an error on this action.
            var errorJavaComment = CodeActionUtil.CheckJavaComment(this.Documentation);
            if (errorJavaComment.HasValue)
            {
                problems.AddError(errorJavaComment.Value).At(this);
			}
        }
		
		protected override string GetRelativeFilePath(IModule module, string name)
		{
			// The relative path and the extension both come from the lazily resolved file-info
			// service.
			return javaScriptActionFileInfo.Value.GetActionFile(module, name);
		}
		
		public override string GetFileExtension()
		{
			return javaScriptActionFileInfo.Value.FileExtension;
		}

		private static readonly Lazy<IJavaScriptActionFileInfo> javaScriptActionFileInfo =
			new Lazy<IJavaScriptActionFileInfo>(DI.ObsoleteResolve<IJavaScriptActionFileInfo>);

		public JavaScriptAction(IFolder container, string name) : base(container, name)
		{
			// The platform starts at DEFAULT_PLATFORM, which is All.
			this._platform = new UndoAware<SupportedPlatform>(this, DEFAULT_PLATFORM);
		}

		[UsedImplicitly]
		private JavaScriptAction(IFolder container) : this(container, "")
		{
		}

		[ModelProperty("Platform", RetentionType.Default, SdkName = "platform", IsPublic = true)]
		public SupportedPlatform Platform
		{
			get => _platform.Value;
			set => _platform.Value = value;
		}

		public override string GetHelpPageName()
		{
			return "javascript-actions";
		}
	}
}
