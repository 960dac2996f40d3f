using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.VersionSelector
{
	/// <summary>
	/// The program's entry: the Version Selector has no App.xaml, so Main starts App, whose OnStartup does the work.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			new App().Run();
		}

		/// <summary>
		/// App's set-up: the container over the given types, made the ServiceLocator's, and the storage
		/// initialised as the IDE's core does, so that an .mpr's metadata (the version that made it) can be read.
		/// </summary>
		internal static IContainer InitContainer(ITypesProvider typesProvider)
		{
			var containerFactory = new ContainerFactory(typesProvider);
			var container = containerFactory.CreateContainer();
			ServiceLocator.Initialize(container);
			container.Resolve<IDatabaseManager>().Init(new HashSet<Assembly> { typeof(Project).Assembly }, typeof(Project),
				container.ResolveAll<IStorageTypeConvertersProvider>().SelectMany(p => p.Converters), ModelerVersion.GetVersionText(), ModelerVersion.GetBuildNumber());
			return container;
		}

		/// <summary>
		/// The assemblies of App's container: DefaultAssemblySource's (the Zenranix.Modeler.*.dll and Zenranix.Common.dll
		/// beside the program, and the program) and the IDE's program, studiopro.exe, into which the IDE's parts are built.
		/// </summary>
		internal sealed class AssemblySource : DefaultAssemblySource
		{
			protected override IEnumerable<Assembly> LoadExtraAssemblies() => new[] { typeof(Zenranix.Modeler.Program).Assembly };
		}
	}
}
