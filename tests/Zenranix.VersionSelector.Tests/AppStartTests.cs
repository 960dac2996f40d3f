using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Xunit;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Tests;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.VersionSelector.Tests
{
    public partial class VersionSelectorTests
    {
        // App's start: its container (Program.InitContainer over Program.AssemblySource) with the types this runtime loads
        // (WPF's don't under Mono); the entry assembly, here the test runner's, is the selector's program.
        private static IContainer StartAsApp()
        {
            return Program.InitContainer(new LoadableTypesProvider(new Program.AssemblySource().GetAssemblies().Append(typeof(Program).Assembly).ToArray()));
        }

        // The command-line handler's step for --file=<path> (the process's own command line is the test runner's).
        private static object HandleFile(ICommandLineHandler handler, string path)
        {
            return handler.GetType().GetMethod("HandleFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handler, new object[] { path });
        }

        private string CreateMpr(string version)
        {
            var writer = container.Resolve<IDatabaseManager>();
            writer.Init(new HashSet<Assembly> { typeof(StoredApp).Assembly }, typeof(StoredApp), Enumerable.Empty<StorageTypeConverter>(), version, "4321");
            var mprPath = Path.Combine(directory, "My App.mpr");
            writer.Create(mprPath, DatabaseFormat.Version2, new StoredApp());
            return mprPath;
        }

        // The build's own folder is an installation (bin/<configuration>, the program in modeler/),
        // registered as installers register one; an app of its version opens in it.
        [Fact]
        public void AnMprNamedOnTheCommandLineOpensInTheInstalledVersionThatMadeIt()
        {
            var mprPath = CreateMpr(ModelerVersion.GetVersionText());
            var testOutput = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var installation = Path.GetFullPath(Path.Combine(testOutput.FullName, "..", "..", "..", "..", "..", "Zenranix.Modeler", "bin", testOutput.Parent.Name));
            var key = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            using (var entry = Registry.LocalMachine.CreateSubKey(key))
            {
                entry.SetValue("DisplayName", "Zenranix " + ModelerVersion.GetVersionText());
                entry.SetValue("DisplayVersion", ModelerVersion.GetVersionText());
                entry.SetValue("InstallLocation", installation);
            }
            try
            {
                var selector = StartAsApp();
                var parameters = selector.Resolve<ICommandLineParser>().ParseCommandLineArguments(new[] { "--file=" + mprPath });
                // Started, not reported: a program that can't be started throws "Unable to start ..." here. The built IDE runs
                // with the app's path (under Mono it ends at once, on its standard error: WPF's assemblies are not there).
                Assert.Null(HandleFile(selector.Resolve<ICommandLineHandler>(), parameters.FilePath));
                var ide = selector.Resolve<IModelerCollection>().GetModeler(ModelerVersion.GetVersionText()).ModelerExePath;
                Assert.Equal(Path.Combine(installation, "modeler", "studiopro.exe"), ide);
                Assert.True(File.Exists(ide), ide);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(key);
            }
        }

        // No version of the app's is known: the Version Not Found form, which offers the known versions
        // newest first (OK opens it, Exit nothing). The runner's command line holds options the selector does not take.
        [Fact]
        public void AnUnknownVersionShowsVersionNotFoundAndABadOptionTheUsage()
        {
            var mprPath = CreateMpr("95.5.0");
            var selector = StartAsApp();
            var handler = selector.Resolve<ICommandLineHandler>();
            var modelers = selector.Resolve<IModelerCollection>();
            var exe = CreateRecordingProgram(Path.Combine(directory, "unused.txt"));
            var older = new CustomModeler("95.9.0", exe);
            var newer = new CustomModeler("95.10.0", exe);
            modelers.AddCustomModeler(older);
            modelers.AddCustomModeler(newer);
            try
            {
                var form = Assert.IsType<VersionNotFoundForm>(HandleFile(handler, mprPath));
                Assert.Equal("95.10.0", form.ModelerVersion);
                Assert.True(form.OnOKPressed());
                form.OnCancelPressed();
                Assert.Equal("", form.ModelerVersion);
            }
            finally
            {
                modelers.RemoveCustomModeler(older);
                modelers.RemoveCustomModeler(newer);
            }

            var usage = Assert.IsType<InformationForm>(handler.HandleCommandLineOptions()).Message;
            Assert.Contains("Wrong command line parameter specified.", usage);
            Assert.Contains("Usage: VersionSelector.exe [OPTIONS]", usage);
            Assert.Contains("--file=VALUE", usage);
            Assert.Contains("Path to the Zenranix project file to be opened.", usage);
        }

        // The program a user types as the usage names it is the one the build makes, whose start is App's.
        [Fact]
        public void TheProgramIsTheOneItsUsageNames()
        {
            var usage = Assert.IsType<InformationForm>(StartAsApp().Resolve<ICommandLineHandler>().HandleCommandLineOptions()).Message;
            var name = Regex.Match(usage, @"Usage: (\S+)").Groups[1].Value;
            var testOutput = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var built = Path.GetFullPath(Path.Combine(testOutput.FullName, "..", "..", "..", "..", "..", "016_ZenranixVersionSelector", "bin", testOutput.Parent.Name, testOutput.Name, name));
            Assert.True(File.Exists(built), built);
            var start = Assembly.LoadFrom(built).EntryPoint;
            Assert.Equal(typeof(Program).FullName + ".Main", start.DeclaringType.FullName + "." + start.Name);
        }
    }
}
