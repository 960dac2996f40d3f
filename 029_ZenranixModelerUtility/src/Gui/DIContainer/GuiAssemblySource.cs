/*
 * Assembly source for the dependency container that excludes libraries not meant for the running
 * platform. The UI automation library is always excluded. On Windows the MacOS assemblies in the
 * application folder are excluded; on Mac the Windows assemblies and two named libraries are
 * excluded. It also exposes every type of the remaining assemblies, built once on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Eto;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Utility.Gui.DIContainer
{
	public class GuiAssemblySource : DefaultAssemblySource
	{
		private IEnumerable<Type> allAssemblyTypes;

		/// <summary>
		/// The list is built on first access and then cached. Assembly.GetTypes throws
		/// ReflectionTypeLoadException if any type cannot load.
		/// </summary>
		public IEnumerable<Type> AllAssemblyTypes => allAssemblyTypes ?? (allAssemblyTypes =
			GetAssemblies().SelectMany(assembly => assembly.GetTypes()).ToList());

		/// <summary>
		/// A new set is built on each get. On a platform that is neither Windows nor Mac, only the
		/// automation library is excluded.
		/// </summary>
		protected override ISet<string> BlacklistedLibraries
		{
			get
			{
				var libraries = new HashSet<string>
				{
					"Zenranix.Modeler.UIAutomation.dll",
				};
				if (EtoEnvironment.Platform.IsWindows)
				{
					libraries.AddRange(GetMacOSAssemblyFiles());
				}
				else if (EtoEnvironment.Platform.IsMac)
				{
					libraries.AddRange(GetWindowsAssemblyFiles());
					libraries.Add("Zenranix.Modeler.Core.View.dll");
					libraries.Add("Zenranix.Modeler.WebUI.Gui.dll");
				}
				return libraries;
			}
		}

		/// <summary>
		/// Returns bare file names matched in the application base directory, not full paths.
		/// </summary>
		private static IEnumerable<string> GetWindowsAssemblyFiles() => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory)
			.GetFiles("Zenranix.Modeler.*.Windows.dll").Select(f => f.Name);

		private static IEnumerable<string> GetMacOSAssemblyFiles() => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory)
			.GetFiles("Zenranix.Modeler.*.MacOS.dll").Select(f => f.Name);
	}
}
