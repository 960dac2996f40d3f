using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Where the source files of one kind of code action live: under the module's source directory,
	/// in its "actions" folder, one file per action. Paths are relative to the project directory
	/// unless asked otherwise.
	/// </summary>
	public abstract class ActionFileInfo : IActionFileInfo
	{
		public const string ACTIONS_DIRECTORY_NAME = "actions";

		public abstract string FileExtension { get; }

		/// <summary>
		/// The module's source directory, relative to the project directory.
		/// </summary>
		public abstract string GetModuleActionDirectory(IModule module);

		public string GetModuleActionDirectory(IModule module, bool relativeToProjectDir)
		{
			return ToPath(module, GetModuleActionDirectory(module), relativeToProjectDir);
		}

		/// <summary>
		/// The source directory of a module of the given name in the project; a module that is renamed
		/// moves its folder from the old name's directory to the new one's.
		/// </summary>
		public string GetModuleActionDirectory(IProject project, string moduleName, bool relativeToProjectDir)
		{
			var relativePath = GetModuleActionDirectory(moduleName);
			return relativeToProjectDir ? relativePath : project.ToAbsolutePath(relativePath);
		}

		/// <summary>
		/// The source directory, relative to the project directory, of a module with this name.
		/// </summary>
		protected abstract string GetModuleActionDirectory(string moduleName);

		public string GetActionDirectory(IModule module)
		{
			return Path.Combine(GetModuleActionDirectory(module), ACTIONS_DIRECTORY_NAME);
		}

		public string GetActionDirectory(IModule module, bool relativeToProjectDir)
		{
			return ToPath(module, GetActionDirectory(module), relativeToProjectDir);
		}

		public string GetActionFile(IModule module, string name)
		{
			return Path.Combine(GetActionDirectory(module), name + FileExtension);
		}

		public string GetActionFile(IModule module, string name, bool relativeToProjectDir)
		{
			return ToPath(module, GetActionFile(module, name), relativeToProjectDir);
		}

		/// <summary>
		/// Module "MyModule" and name "Foo" give { "mymodule", "actions", "Foo" }.
		/// </summary>
		public string[] GetActionNameParts(IModule module, string name)
		{
			return new string[] { module.Name.ToLowerInvariant(), ACTIONS_DIRECTORY_NAME, name };
		}

		private static string ToPath(IModule module, string relativePath, bool relativeToProjectDir)
		{
			return relativeToProjectDir ? relativePath : module.GetProject().ToAbsolutePath(relativePath);
		}
	}
}
