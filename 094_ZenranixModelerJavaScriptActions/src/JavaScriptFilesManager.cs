/*
 * Gathers JavaScript action files from providers that are built per project, and answers path
 * queries for one module. Only one provider factory is passed in, and only instances of the
 * concrete JavaScriptFilesProviderFactory yield providers.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class JavaScriptFilesManager : CodeFilesManager<IJavaScriptFilesProviderFactory, IJavaScriptFilesProvider, JavaScriptFile>, IJavaScriptFilesManager
	{
		public JavaScriptFilesManager([NotNull] IJavaScriptFilesProviderFactory codeFilesProviderFactories)
			: base(new[] { codeFilesProviderFactories })
		{
		}

		public override bool SupportsUpdate => true;

		public override IEnumerable<string> GetQualifiedNames(IProject project)
		{
			return new string[0];
		}

		public override IEnumerable<string> GetRelativeFilePaths(IModule module)
		{
			// Files of all module types in the project are collected first, then narrowed to those
			// whose module is this same instance.
			return GetCodeFiles(module.GetProject(), ModuleTypeFilter.All)
				.Where(f => f.Module == module)
				.Select(file => file.GetRelativeFilePath());
		}

		public override IEnumerable<ActionNameAndPath> GetRelativeFilePathsByAction(Core.IModule module)
		{
			// Pairs each action name with its file's relative path, keeping only the files of this
			// module.
			return GetCodeFilesByActionName(module.GetProject())
				.Where(f => f.File.Module == module)
				.Select(f => new ActionNameAndPath
				{
					ActionName = f.ActionName,
					FilePath = f.File.GetRelativeFilePath()
				});
		}

		protected override IEnumerable<JavaScriptFile> GetCodeFiles(IProject project, ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
		{
			return GetProviders(project)
				.SelectMany(provider => provider.CollectFiles(moduleTypeFilter));
		}

		private IEnumerable<FileAndActionName<JavaScriptFile>> GetCodeFilesByActionName(IProject project)
		{
			return GetProviders(project)
				.SelectMany(provider => provider.CollectFilesByActionName());
		}

		protected override IEnumerable<IJavaScriptFilesProvider> GetProviders(IProject project)
		{
			// A fresh provider is created on every call, so nothing collected is cached between
			// queries.
			return codeFilesProviderFactories
				.OfType<JavaScriptFilesProviderFactory>()
				.Select(f => f.CreateCodeFilesProvider(project));
		}
	}
}
