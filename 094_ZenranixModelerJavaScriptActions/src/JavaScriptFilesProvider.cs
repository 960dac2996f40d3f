/*
 * Serves the JavaScript action files of one project, built from that project's action repository.
 * Collection creates a JavaScriptFile for each action from its module and name parts. Writing
 * files and producing editor code both go through the shared code generator with this project.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaScriptActions.CodeGeneration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	public class JavaScriptFilesProvider : IJavaScriptFilesProvider
	{
		private readonly IProject project;
		private readonly IJavaScriptActionRepository actionRepository;
		private readonly IFileSystem fileSystem;
		private readonly IJavaScriptActionFileInfo javaScriptActionFileInfo;
		private readonly IJavaScriptActionCodeGenerator javaScriptActionCodeGenerator;

		public JavaScriptFilesProvider(IProject project, IJavaScriptActionRepository actionRepository, IFileSystem fileSystem, IJavaScriptActionFileInfo javaScriptActionFileInfo, IJavaScriptActionCodeGenerator javaScriptActionCodeGenerator)
		{
			this.project = project;
			this.actionRepository = actionRepository;
			this.fileSystem = fileSystem;
			this.javaScriptActionFileInfo = javaScriptActionFileInfo;
			this.javaScriptActionCodeGenerator = javaScriptActionCodeGenerator;
		}

		public IEnumerable<JavaScriptFile> CollectFiles(ModuleTypeFilter moduleTypeFilter)
		{
			return actionRepository.GetCodeActions()
				.Select(javaScriptAction =>
				{
					// Each action is expected to have a module; a null module is not checked here.
					IModule module = javaScriptAction.GetModule()!;
					return new JavaScriptFile(module, javaScriptActionFileInfo.GetActionNameParts(module, javaScriptAction.Name));
				});
		}
		
		public IEnumerable<FileAndActionName<JavaScriptFile>> CollectFilesByActionName()
		{
			return actionRepository.GetCodeActions()
				.Select(javaScriptAction =>
				{
					IModule module = javaScriptAction.GetModule()!;
					JavaScriptFile file = new JavaScriptFile(module, javaScriptActionFileInfo.GetActionNameParts(module, javaScriptAction.Name));
					// Keeps the action's own name beside the file so that callers can map action
					// names to paths.
					return new FileAndActionName<JavaScriptFile>{ File=file, ActionName=javaScriptAction.Name };
				});
		}

		/// <summary>
		/// Creates folders only for source modules outside the app store, whatever filter is
		/// passed.
		/// </summary>
		public void CreateDirectories(ModuleTypeFilter moduleTypeFilter)
		{
			foreach (var module in project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore))
			{
				// Directory paths from the file info are made absolute against the project before
				// the directory is created.
				fileSystem.CreateDirectory(project.ToAbsolutePath(javaScriptActionFileInfo.GetActionDirectory(module)));
			}
		}

		public void WriteFile(IJavaScriptAction action)
		{
			// A single write cannot be cancelled, because it passes CancellationToken.None.
			javaScriptActionCodeGenerator.Generate(project, action, CancellationToken.None);
		}

		public string GetActionCodeRetainingManualCode(IJavaScriptAction action, string content)
		{
			// The content is the current file text; manual sections are read from it and placed
			// into freshly generated code.
			return javaScriptActionCodeGenerator.GetActionCodeForEditor(project, action, content);
		}

		public void WriteFiles(CancellationToken cancellationToken)
		{
			// Regenerates every action of the project through the generator, passing the caller's
			// token on.
			javaScriptActionCodeGenerator.GenerateAll(project, cancellationToken);
		}
	}
}
