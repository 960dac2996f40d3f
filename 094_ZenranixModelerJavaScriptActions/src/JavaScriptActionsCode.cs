/*
 * Builds the data for a template that generates the source file of one JavaScript action, then
 * signals that the action's file changed. These overrides give the base class the template, the
 * manual code read from the existing file and the data object. BuildData joins the manual code's
 * imports, ensuring the Big import is present, and adds JSDoc lines for each parameter and for the
 * return type.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.JavaScriptActions.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaScriptActions
{
    internal class JavaScriptActionsCode : ActionsCode<IJavaScriptAction>
    {
        /// <summary>
        /// Matched against trimmed import lines, so the same import with other spacing or quotes is
        /// not recognised and a second copy is added.
        /// </summary>
        private const string BIG_IMPORT = "import { Big } from \"big.js\";";
        private readonly IDocumentResourceManager documentResourceManager;
        private readonly JavaScriptActionDocsBuilder javaScriptActionDocsBuilder;

        public JavaScriptActionsCode(
            [NotNull] IProject project,
            [NotNull] ITemplateWriter templateWriter,
            [NotNull] IManualCodeFactory manualCodeFactory,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IJavaScriptActionFileInfo javaScriptActionFileInfo,
            [NotNull] IDocumentResourceManager documentResourceManager)
            : base(project, fileSystem, templateWriter, manualCodeFactory, javaScriptActionFileInfo)
        {
            this.documentResourceManager = documentResourceManager;
            this.javaScriptActionDocsBuilder = new JavaScriptActionDocsBuilder();
        }

        protected override string Template => Templates.JavaScriptAction;

        protected override IManualCode GetManualCode(IJavaScriptAction action, string filePath)
            => manualCodeFactory.CreateFromFile(filePath);

        public override void Generate(IJavaScriptAction action)
        {
            base.Generate(action);

            // Runs only after base generation returns; if it throws, no change is raised.
            documentResourceManager.RaiseFileChanged(action);
        }

        protected override object BuildData(IJavaScriptAction action, IModule module, IManualCode manualCode)
        {
            // Splits on the platform newline and keeps empty entries, so blank documentation lines
            // survive; on Windows "A\r\n\r\nB" gives "A", "" and "B".
            var actionDocumentationLines = CodeGenerationUtil.SanitizeJavadoc(action.Documentation).Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
            var paramsDocs = GenerateJsDocsForParameters(action);
            var returnTypeDoc = GenerateJsDocForReturnType(action);
            // Parameters named Amount and Rate give "amount, rate".
            var args = EnumerableUtil.Separated(action.Parameters.Select(
                parameter => StringUtil.LowerCaseFirst(parameter.Name)),
                ", ");
            var manualCodeImports = manualCode.Imports.Select(x => x.Trim()).ToList();

            // When the import is missing, it is put first so it heads the import list.
            if (!manualCodeImports.Contains(BIG_IMPORT))
            {
                manualCodeImports.Insert(0, BIG_IMPORT);
            }

            // HasDoc tests the raw, unsanitised documentation, and HasParameters is true exactly
            // when the action has parameters, since one doc is made per parameter.
            return new
            {
                Imports = manualCodeImports,
                ActionDoc = actionDocumentationLines,
                GeneratedDoc = paramsDocs,
                ReturnTypeDoc = returnTypeDoc,
                HasDoc = action.Documentation != string.Empty,
                HasParameters = paramsDocs.Any(),
                Name = action.Name,
                ArgsValues = args,
                UserCode = manualCode.UserCode,
                ExtraCode = manualCode.ExtraCode,
            };
        }

        /// <summary>
        /// Keeps parameter order, so docs line up with ArgsValues.
        /// </summary>
        private string[] GenerateJsDocsForParameters(ICodeAction action)
            => action.Parameters
                .Select(parameter => this.javaScriptActionDocsBuilder.GenerateJsDocForParameter(parameter))
                .ToArray();

        private string GenerateJsDocForReturnType(IJavaScriptAction action)
            => this.javaScriptActionDocsBuilder.GenerateJsDocForReturnType(action);
    }
}
