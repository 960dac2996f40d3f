/*
 * Produces JavaScript action source from a template while keeping the hand-written parts of the
 * code. Project generation goes through the base class, which reads the manual code and calls
 * BuildData; after that, the document resource manager is told that the action changed. The editor
 * path instead parses manual code from supplied content and fills the same template, adding the
 * mx-global import. Both paths share one BuildData, which assembles the JSDoc lines, the argument
 * list and the import list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaScriptActions.CodeGeneration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class JavaScriptActionCodeGenerator : ActionCodeGenerator<IJavaScriptAction>, IJavaScriptActionCodeGenerator
	{
		private readonly IDocumentResourceManager _documentResourceManager;
		private readonly JavaScriptActionDocsBuilder javaScriptActionDocsBuilder;

		/// <summary>
		/// Both import lines are compared by exact text with the trimmed manual imports, so a line
		/// that differs only in inner spacing counts as a different import.
		/// </summary>
		private const string BIG_IMPORT = "import { Big } from \"big.js\";";
		private const string MX_IMPORT = "import \"mx-global\";";

		public JavaScriptActionCodeGenerator(ITemplateWriter templateWriter, IManualCodeFactory manualCodeFactory, IFileSystem fileSystem, IJavaScriptActionFileInfo javaScriptActionFileInfo, IDocumentResourceManager documentResourceManager)
			: base(fileSystem, templateWriter, manualCodeFactory, javaScriptActionFileInfo)
		{
			_documentResourceManager = documentResourceManager;
			javaScriptActionDocsBuilder = new JavaScriptActionDocsBuilder();
		}

		protected override string Template
		{
			get { return Templates.JavaScriptAction; }
		}

		protected override IManualCode GetManualCode(IJavaScriptAction action, string filePath)
		{
			return manualCodeFactory.CreateFromFile(filePath);
		}

		/// <summary>
		/// Only source modules get JavaScript files, including app store ones.
		/// </summary>
		protected override IReadOnlyList<IModule> GetModules(IProject project)
		{
			return project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.All);
		}

		public override void Generate(IProject project, IJavaScriptAction action, CancellationToken cancellationToken)
		{
			base.Generate(project, action, cancellationToken);
			// Raised only after base generation has run, so listeners see the action once
			// generation is done.
			_documentResourceManager.RaiseFileChanged(action);
		}

		public string GetActionCodeForEditor(IProject project, IJavaScriptAction action, string content)
		{
			var manualCode = GetManualCodeFromContent(content);
			// Passing true adds the mx-global import, which only the editor view receives; the
			// project generation overload below passes false.
			var data = BuildData(action, manualCode, true);
			return templateWriter.FillTemplate(data, Template);
		}

		protected override object BuildData(IProject project, IJavaScriptAction action, IModule module, IManualCode manualCode)
		{
			return BuildData(action, manualCode, false);
		}

		private object BuildData(IJavaScriptAction action, IManualCode manualCode, bool includeMxGlobal)
		{
			var docComments = CodeGenerationUtil.GetDocumentationLines(action).ToArray();
			var paramDocLines = GenerateJsDocsForParameters(action);
			var returnDocLine = GenerateJsDocForReturnType(action);
			// Each parameter name has its first letter lower-cased, and the names are joined with
			// commas, so parameters UserName and Count give "userName, count".
			var arguments = action.Parameters.Select(parameter => parameter.Name.LowerCaseFirst()).Separated(", ");

			// Manual code may include its own import lines. Trim whitespaces.
			var zenranixImports = manualCode.Imports.Select(x => x.Trim()).ToList();
			if (!zenranixImports.Contains(BIG_IMPORT))
			{
				// Insert our imports at the top
				zenranixImports.Insert(0, BIG_IMPORT);
			}

			// Checked after the Big import so that, when both are inserted, mx-global ends up
			// first: the order becomes mx-global, Big, then the manual imports.
			if (includeMxGlobal && !zenranixImports.Contains(MX_IMPORT))
			{
				// Somehow this import is needed for the TypeScript language server to pick up the mx global
				zenranixImports.Insert(0, MX_IMPORT);
			}

			// HasComments and HasParameterComments come from the array lengths, so an action with
			// no documentation or no parameters yields false together with empty arrays.
			return new
			{
				ZenranixImports = zenranixImports, //List
				HasComments = docComments.Length != 0, //Bool
				Comments = docComments, //String[]
				ParameterComments = paramDocLines, //String[]
				ReturnTypeComment = returnDocLine, //String
				HasParameterComments = paramDocLines.Length != 0, //Bool
				Name = action.Name, //String
				Arguments = arguments, //String
				UserCode = manualCode.UserCode, //ReadOnlyList<string>
				ExtracCode = manualCode.ExtraCode, //ReadOnlyList<string>
			};
		}

		private string[] GenerateJsDocsForParameters(ICodeAction action)
		{
			return action.Parameters.Select(parameter => javaScriptActionDocsBuilder.GenerateJsDocForParameter(parameter)).ToArray();
		}

		private string GenerateJsDocForReturnType(IJavaScriptAction action)
		{
			return javaScriptActionDocsBuilder.GenerateJsDocForReturnType(action);
		}
	}
}
