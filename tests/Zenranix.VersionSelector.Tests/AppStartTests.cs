using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Tests;

namespace Zenranix.VersionSelector.Tests
{
    public partial class VersionSelectorTests
    {
        // App's set-up (Program.InitContainer, with the types this runtime loads: WPF's don't under Mono), then the
        // command-line handler's step for --file=<the .mpr> (the process's own command line is the test host's).
        [Fact]
        public void AnMprNamedOnTheCommandLineOpensInTheVersionThatMadeIt()
        {
            // An app written by version 98.7.3 (the storage of another IDE's container).
            var writer = container.Resolve<IDatabaseManager>();
            writer.Init(new HashSet<Assembly> { typeof(StoredApp).Assembly }, typeof(StoredApp), Enumerable.Empty<StorageTypeConverter>(), "98.7.3", "4321");
            var mprPath = Path.Combine(directory, "My App.mpr");
            writer.Create(mprPath, DatabaseFormat.Version2, new StoredApp());

            var selector = Program.InitContainer(new LoadableTypesProvider(typeof(Zenranix.Modeler.Program).Assembly, typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly));
            var received = Path.Combine(directory, "received.txt");
            var modelers = selector.Resolve<IModelerCollection>();
            var custom = new CustomModeler("98.7.3", CreateRecordingProgram(received));
            modelers.AddCustomModeler(custom);
            try
            {
                var handler = selector.Resolve<ICommandLineHandler>();
                Assert.Null(handler.GetType().GetMethod("HandleFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handler, new object[] { mprPath }));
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
