using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Tests;

namespace Zenranix.VersionSelector.Tests
{
    public class AppStartTests : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), "zx-versionselector-start-" + Guid.NewGuid().ToString("N"));

        public AppStartTests()
        {
            // As VersionSelectorTests: the settings file and Mono's registry emulation in a folder of this run.
            var home = Path.Combine(Path.GetTempPath(), "zx-versionselector-home-" + Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(home, "registry"));
            Directory.CreateDirectory(directory);
        }

        public void Dispose() => Directory.Delete(directory, true);

        // App's set-up (Program.InitContainer, with the types this runtime loads: WPF's don't under Mono), then the
        // command-line handler's step for --file=<the .mpr> (the process's own command line is the test host's).
        [Fact]
        public void AnMprNamedOnTheCommandLineOpensInTheVersionThatMadeIt()
        {
            // An app written by version 98.7.3 (the storage of another IDE's container).
            var writer = Zenranix.Modeler.Program.CreateContainer(new LoadableTypesProvider(typeof(Zenranix.Modeler.Program).Assembly)).Resolve<IDatabaseManager>();
            writer.Init(new HashSet<Assembly> { typeof(StoredApp).Assembly }, typeof(StoredApp), Enumerable.Empty<StorageTypeConverter>(), "98.7.3", "4321");
            var mprPath = Path.Combine(directory, "My App.mpr");
            writer.Create(mprPath, DatabaseFormat.Version2, new StoredApp());

            var selector = Program.InitContainer(new LoadableTypesProvider(typeof(Zenranix.Modeler.Program).Assembly, typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly));
            var received = Path.Combine(directory, "received.txt");
            var program = Path.Combine(directory, "modeler", "studiopro.sh");
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            File.WriteAllText(program, "#!/bin/sh\nprintf '%s' \"$1\" > '" + received + "'\n");
            Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            var modelers = selector.Resolve<IModelerCollection>();
            var custom = new CustomModeler("98.7.3", program);
            modelers.AddCustomModeler(custom);
            try
            {
                var handler = selector.Resolve<ICommandLineHandler>();
                var form = handler.GetType().GetMethod("HandleFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handler, new object[] { mprPath });
                Assert.Null(form);
                for (var i = 0; i < 100 && !File.Exists(received); i++)
                    System.Threading.Thread.Sleep(100);
                System.Threading.Thread.Sleep(200);
                Assert.Equal(mprPath, File.ReadAllText(received));
            }
            finally
            {
                modelers.RemoveCustomModeler(custom);
            }
        }
    }
}
