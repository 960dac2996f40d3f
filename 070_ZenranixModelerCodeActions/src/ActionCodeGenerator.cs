using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// The common flow of writing one source file per code action: read the hand-written parts of
	/// the existing file, build the template data, fill the template and write the file.
	/// </summary>
	public abstract class ActionCodeGenerator<TAction> : IActionCodeGenerator<TAction>
		where TAction : ICodeAction
	{
		protected readonly IFileSystem fileSystem;
		protected readonly ITemplateWriter templateWriter;
		protected readonly IManualCodeFactory manualCodeFactory;
		protected readonly IActionFileInfo actionFileInfo;

		protected ActionCodeGenerator(IFileSystem fileSystem, ITemplateWriter templateWriter, IManualCodeFactory manualCodeFactory, IActionFileInfo actionFileInfo)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
			this.templateWriter = templateWriter ?? throw new ArgumentNullException(nameof(templateWriter));
			this.manualCodeFactory = manualCodeFactory ?? throw new ArgumentNullException(nameof(manualCodeFactory));
			this.actionFileInfo = actionFileInfo ?? throw new ArgumentNullException(nameof(actionFileInfo));
		}

		protected abstract string Template { get; }

		protected abstract IManualCode GetManualCode(TAction action, string filePath);

		protected abstract object BuildData(IProject project, TAction action, IModule module, IManualCode manualCode);

		/// <summary>
		/// The modules whose actions get files: the source modules unless overridden.
		/// </summary>
		protected virtual IReadOnlyList<IModule> GetModules(IProject project)
		{
			return project.GetModules(ModuleTypeFilter.Source);
		}

		public void GenerateAll(IProject project, CancellationToken cancellationToken)
		{
			// Actions can have unsaved documents, so each one is generated on its own thread.
			var actions = GetModules(project).SelectMany(module => module.GetDocuments<TAction>()).ToList();
			Parallel.ForEach(actions, new ParallelOptions { CancellationToken = cancellationToken },
				action => Generate(project, action, cancellationToken));
		}

		public virtual void Generate(IProject project, TAction action, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var module = action.GetModule();
			var filePath = PrepareFile(project, action, module);
			// The manual code is read from the file before the template overwrites it.
			var manualCode = GetManualCode(action, filePath);
			templateWriter.WriteTemplate(filePath, BuildData(project, action, module, manualCode), Template);
		}

		public void GenerateWithContent(IProject project, TAction action, string content)
		{
			var module = action.GetModule();
			var filePath = PrepareFile(project, action, module);
			var manualCode = GetManualCodeFromContent(content);
			templateWriter.WriteTemplate(filePath, BuildData(project, action, module, manualCode), Template);
		}

		protected IManualCode GetManualCodeFromContent(string content)
		{
			return manualCodeFactory.CreateFromContent(content);
		}

		private string PrepareFile(IProject project, TAction action, IModule module)
		{
			var directory = project.ToAbsolutePath(actionFileInfo.GetActionDirectory(module, true));
			fileSystem.CreateDirectory(directory);
			return Path.Combine(directory, action.Name + actionFileInfo.FileExtension);
		}
	}
}
