/*
 * Subclasses supply the code files and providers for a project, and this base builds the shared
 * operations on top of them. Overloads without a ModuleTypeFilter use ModuleTypeFilter.All.
 * Creating directories and writing files both go provider by provider, in the order GetProviders
 * returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Collects and writes the code files of one kind (Java, JavaScript) through the providers its
	/// factories create for a project.
	/// </summary>
	public abstract class CodeFilesManager<TFactory, TProvider, TFile> : ICodeFilesManager
		where TFactory : ICodeFilesProviderFactory
		where TProvider : ICodeFilesProvider<TFile>
		where TFile : CodeFile
	{
		protected readonly IEnumerable<TFactory> codeFilesProviderFactories;

		protected CodeFilesManager(IEnumerable<TFactory> codeFilesProviderFactories)
		{
			// A null factory list fails here, at construction, rather than later when a subclass
			// enumerates it.
			this.codeFilesProviderFactories = codeFilesProviderFactories ?? throw new ArgumentNullException(nameof(codeFilesProviderFactories));
		}

		public abstract bool SupportsUpdate { get; }

		public abstract IEnumerable<string> GetRelativeFilePaths(IModule module);

		public abstract IEnumerable<ActionNameAndPath> GetRelativeFilePathsByAction(IModule module);

		public abstract IEnumerable<string> GetQualifiedNames(IProject project);

		protected abstract IEnumerable<TFile> GetCodeFiles(IProject project, ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All);

		protected abstract IEnumerable<TProvider> GetProviders(IProject project);

		public IEnumerable<string> GetRelativeFilePaths(IProject project)
		{
			return GetRelativeFilePaths(project, ModuleTypeFilter.All);
		}

		public IEnumerable<string> GetRelativeFilePaths(IProject project, ModuleTypeFilter moduleTypeFilter)
		{
			// GetCodeFiles is called right away, but the Select is deferred: each
			// GetRelativeFilePath call runs only when the caller enumerates the result.
			return GetCodeFiles(project, moduleTypeFilter).Select(file => file.GetRelativeFilePath());
		}

		public void CreateDirectories(IProject project)
		{
			CreateDirectories(project, ModuleTypeFilter.All);
		}

		public void CreateDirectories(IProject project, ModuleTypeFilter moduleTypeFilter)
		{
			// This has no cancellation token, so every provider gets its turn.
			foreach (var provider in GetProviders(project))
				provider.CreateDirectories(moduleTypeFilter);
		}

		public void WriteFiles(IProject project)
		{
			WriteFiles(project, CancellationToken.None);
		}

		public void WriteFiles(IProject project, CancellationToken cancellationToken)
		{
			foreach (var provider in GetProviders(project))
			{
				// The token is checked before each provider starts, so a cancel stops the loop
				// before the next provider. A provider that is already writing gets the same
				// token.
				cancellationToken.ThrowIfCancellationRequested();
				provider.WriteFiles(cancellationToken);
			}
		}
	}
}
