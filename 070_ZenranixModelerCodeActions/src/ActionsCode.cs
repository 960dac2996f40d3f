/*
 * Generates one templated source file for each action of type TAction in every user module,
 * keeping hand-written code from the previous content. Generate() runs Generate(action) in
 * parallel over all such documents. For each action, that method creates the folder, builds the
 * path, asks the subclass for manual code and template data, then writes the file.
 * GetActionCodeRetainingManualCode fills the same template from supplied text and returns the
 * result instead of writing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// This class contains the basic flow for the generation of action files.
    /// </summary>
    public abstract class ActionsCode<TAction> where TAction : ICodeAction
    {
        protected readonly IProject project;
        protected readonly IFileSystem fileSystem;
        protected readonly IManualCodeFactory manualCodeFactory;
        private readonly ITemplateWriter templateWriter;
        private readonly IActionFileInfo actionFileInfo;

        /// <summary>
        /// A null argument throws ArgumentNullException at construction, so the fields are never
        /// null afterwards.
        /// </summary>
        public ActionsCode(
            [NotNull] IProject project,
            [NotNull] IFileSystem fileSystem,
            [NotNull] ITemplateWriter templateWriter,
            [NotNull] IManualCodeFactory manualCodeFactory,
            [NotNull] IActionFileInfo actionFileInfo
            )
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.templateWriter = templateWriter ?? throw new ArgumentNullException(nameof(templateWriter));
            this.manualCodeFactory = manualCodeFactory ?? throw new ArgumentNullException(nameof(manualCodeFactory));
            this.actionFileInfo = actionFileInfo ?? throw new ArgumentNullException(nameof(actionFileInfo));
        }

        /// <summary>
        /// Overrides of Generate(TAction) run concurrently here, so they must not share unguarded
        /// mutable state.
        /// </summary>
        public void Generate()
        {
            // Actions can have unsaved documents in their BCs, so to avoid Collection modified issues we need to run
            // the code generation on different threads.
            Parallel.ForEach(
                project.GetModules(ModuleCategory.User).SelectMany(
                    module => module.GetDocuments<TAction>()),
                this.Generate);
        }

        public virtual void Generate(TAction action)
        {
            var module = action.GetModule();
            string actionDir = actionFileInfo.GetActionDirectory(module, false);
            // The folder is created first so the template writer has somewhere to put the file,
            // even on the first run.
            fileSystem.CreateDirectory(actionDir);

            // For example, an action named Save with a FileExtension of ".cs" gives
            // actionDir/Save.cs.
            string actionFile = Path.Combine(actionDir, action.Name + actionFileInfo.FileExtension);
            // Manual code is read before WriteTemplate overwrites the file; reversing these steps
            // would lose the preserved code.
            var manualCode = GetManualCode(action, actionFile);
            var actionCodeData = BuildData(action, module, manualCode);
            templateWriter.WriteTemplate(actionFile, actionCodeData, Template);
        }

        /// <summary>
        /// Builds the data and fills the template exactly as Generate does, but takes the manual
        /// code from content and writes nothing to disk.
        /// </summary>
        public string GetActionCodeRetainingManualCode(TAction action, string content)
        {
            var manualCode = GetManualCodeFromContent(content);
            var actionCodeData = BuildData(action, action.GetModule(), manualCode);
            return templateWriter.FillTemplate(actionCodeData, Template);
        }

        protected IManualCode GetManualCodeFromContent(string content)
        {
            return manualCodeFactory.CreateFromContent(content);
        }

        protected abstract string Template { get; }

        protected abstract object BuildData(TAction action, IModule module, IManualCode manualCode);

        /// <summary>
        /// filePath is the target file that Generate is about to overwrite.
        /// </summary>
        protected abstract IManualCode GetManualCode(TAction action, string filePath);
    }
}
