/*
 * End-to-end tests of the version selector. Custom IDE versions are stored and reloaded through
 * settings, command-line arguments and URLs are parsed or refused, and installed versions are read
 * from registry uninstall entries. An .mpk package is unzipped into a folder picked in a dialog
 * and then opened with the IDE of its project's version. Each test gets a fresh temp folder that
 * Dispose deletes, and the constructor redirects settings and Mono's registry emulation before any
 * component reads them. A shell script that records its first argument plays the IDE, so a launch
 * can be observed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;
using Zenranix.Modeler;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Tests;

namespace Zenranix.VersionSelector.Tests
{
    /// <summary>
    /// Smallest storage unit that serves as the root type passed to IDatabaseManager.Init and
    /// Create.
    /// </summary>
    [ModelClass("VersionSelectorTests", "App")]
    public sealed class StoredApp : StorageUnit
    {
        public StoredApp() : base(null)
        {
        }

        // As the program's app: the root unit is its own container.
        public override IStorageUnit StorageContainer
        {
            get => this;
            // The setter ignores the value, so the unit always reports itself as its container.
            set { }
        }
    }

    public partial class VersionSelectorTests : IDisposable
    {
        /// <summary>
        /// The Guid in the name keeps concurrent or leftover runs from sharing a folder.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), "zx-versionselector-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This container is built from the modeler assembly only and serves the tests that need
        /// just IFileSystem.
        /// </summary>
        private readonly IContainer container = Zenranix.Modeler.Program.CreateContainer(new LoadableTypesProvider(typeof(Zenranix.Modeler.Program).Assembly));

        public VersionSelectorTests()
        {
            // The settings file (under local application data) and Mono's registry emulation go to a
            // folder of this test run, not the user's, the machine's or another run's.
            var home = Path.Combine(Path.GetTempPath(), "zx-versionselector-home-" + Process.GetCurrentProcess().Id);
            // Unlike directory, this home folder is keyed on the process id and not deleted in
            // Dispose, so all tests in one run share the same settings and registry.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(home, "registry"));
            Directory.CreateDirectory(directory);
        }

        public void Dispose()
        {
            Directory.Delete(directory, true);
        }

        // A small program standing in for an installed IDE: it writes the arguments it receives to a file.
        private string CreateRecordingProgram(string outputPath)
        {
            var path = Path.Combine(directory, "modeler", "studiopro.sh");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // printf '%s' writes $1 with no trailing newline, so the launch test can compare the
            // file's whole text with the path. Only the first argument is kept.
            File.WriteAllText(path, "#!/bin/sh\nprintf '%s' \"$1\" > '" + outputPath + "'\n");
            // chmod must finish before the script is run, hence WaitForExit.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        private ModelerCollection CreateModelerCollection()
        {
            // Each call builds a new collection over a new RegistryCrawler, so a later call shows
            // what earlier calls persisted rather than shared in-memory state.
            return new ModelerCollection(new RegistryCrawler(container.Resolve<IFileSystem>()));
        }

        [Fact]
        public void AnMpkIsExtractedAndOpensInTheVersionOfItsProject()
        {
            // As App joins them: Eto attached, the selector's own services from the container; progress
            // shows the simple progress dialog (the full one is a UIFramework dialog, a WPF window).
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            // This container also loads the forms and common assemblies, so dialog and URL
            // services resolve, unlike the field container.
            var selector = Zenranix.Modeler.Program.CreateContainer(new LoadableTypesProvider(typeof(Zenranix.Modeler.Program).Assembly, typeof(FormFactory).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly));
            // Set before extraction so that ExtractMpr shows the simple progress dialog.
            selector.Resolve<Zenranix.Modeler.UIFramework.Progress.IProgressSettings>().EnableSimpleProgress = true;

            // A package holding the folder of an app of version 98.7.5.
            var databaseManager = selector.Resolve<IDatabaseManager>();
            // Init takes the StoredApp assembly and root type, no converters and version "98.7.5".
            // GetMetadata later reads that version back from the created .mpr.
            databaseManager.Init(new HashSet<Assembly> { typeof(StoredApp).Assembly }, typeof(StoredApp), Enumerable.Empty<StorageTypeConverter>(), "98.7.5", "4321");
            var mprPath = Path.Combine(directory, "source", "My App.mpr");
            Directory.CreateDirectory(Path.GetDirectoryName(mprPath));
            databaseManager.Create(mprPath, DatabaseFormat.Version2, new StoredApp());
            var mpkPath = Path.Combine(directory, "packages", "My App.mpk");
            Directory.CreateDirectory(Path.GetDirectoryName(mpkPath));
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // AddDirectory puts the folder's contents, here just My App.mpr, at the root of
                // the archive, which the expected extracted path relies on.
                zip.AddDirectory(Path.GetDirectoryName(mprPath));
                zip.Save(mpkPath);
            }

            var received = Path.Combine(directory, "received.txt");
            var modelers = selector.Resolve<IModelerCollection>();
            // The version must equal the project's version so that GetModeler(version) later finds
            // this script.
            var custom = new CustomModeler("98.7.5", CreateRecordingProgram(received));
            // The folder dialog opens at the package's folder (under the desktop, here the test's folder);
            // the user makes a new folder there and chooses it.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", directory);
            // The stand-in progress dialog's modal wait pumps no Windows Forms messages: the extraction's
            // completion is not posted to the folder dialog's Windows Forms context but comes on a pool thread.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                // Added inside try so that finally removes it from the persisted settings even
                // when an assertion fails.
                modelers.AddCustomModeler(custom);
                string extracted;
                // The Windows Forms timer ticks on this thread while ExtractMpr's modal folder
                // dialog pumps messages, driving the dialog one step per 300 ms tick.
                using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
                {
                    var ticks = 0;
                    timer.Tick += (sender, args) =>
                    {
                        var browser = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(form => form.Visible);
                        // Ticks before a visible form appears return early and are not counted,
                        // because ticks only increases after a form is found.
                        if (browser == null)
                            return;
                        var buttons = Descendants(browser).OfType<System.Windows.Forms.Button>().ToList();
                        var tree = Descendants(browser).OfType<System.Windows.Forms.TreeView>().Single();
                        // Tick 1 makes a new folder, tick 2 selects the "New Folder" child of the
                        // selected node, and tick 3 stops the timer and confirms with OK. Each
                        // step runs on its own tick after the previous one has been handled.
                        if (++ticks == 1)
                            buttons.Single(button => button.Text == "Make New Folder").PerformClick();
                        else if (ticks == 2)
                            tree.SelectedNode = tree.SelectedNode.Nodes.Cast<System.Windows.Forms.TreeNode>().Single(node => node.Text == "New Folder");
                        else
                        {
                            timer.Stop();
                            buttons.Single(button => button.Text == "OK").PerformClick();
                        }
                    };
                    timer.Start();
                    // Blocks until OK closes the dialog and extraction finishes, then returns the
                    // path of the extracted .mpr.
                    extracted = selector.Resolve<IMpkHandler>().ExtractMpr(mpkPath);
                }
                // The expected path shows the new folder is made under the package's folder and
                // the .mpr lands directly in it.
                Assert.Equal(Path.Combine(directory, "packages", "New Folder", "My App.mpr"), extracted);

                // As CommandLineHandler goes on with the extracted .mpr: its version, that version's IDE.
                var version = selector.Resolve<IProjectMetadataProvider>().GetMetadata(extracted).ProductVersion;
                Assert.Equal("98.7.5", version);
                // The path is quoted so that "My App" with its space stays one argument, which the
                // script receives as $1.
                selector.Resolve<IModelerLauncher>().Launch(modelers.GetModeler(version), $"\"{extracted}\"");
                // Polls up to 100 times at 100 ms, about 10 s, for the script to create the file.
                // The extra 200 ms gives printf time to finish writing before the read.
                for (var i = 0; i < 100 && !File.Exists(received); i++)
                    System.Threading.Thread.Sleep(100);
                System.Threading.Thread.Sleep(200);
                Assert.Equal(extracted, File.ReadAllText(received));
            }
            finally
            {
                // Restores the process-wide settings changed above so that later tests in the same
                // process are unaffected.
                System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = true;
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                modelers.RemoveCustomModeler(custom);
            }
        }

        private static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control)
        {
            // Depth-first pre-order: each child is yielded before its own descendants,
            // recursively.
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        [Fact]
        public void ACustomVersionIsAddedListedAndRemoved()
        {
            var exe = CreateRecordingProgram(Path.Combine(directory, "unused.txt"));
            var custom = new CustomModeler("97.1.0-custom", exe);

            var modelers = CreateModelerCollection();
            Assert.False(modelers.HasModeler("97.1.0-custom"));
            modelers.AddCustomModeler(custom);

            // Listed, and kept in the settings for the next start.
            var reloaded = CreateModelerCollection();
            var listed = reloaded.GetModeler("97.1.0-custom");
            Assert.Equal(exe, listed.ModelerExePath);
            Assert.Equal(ModelerType.Custom, listed.Type);
            // Adding a version that is already listed is refused, even from a reloaded collection.
            Assert.Throws<InvalidOperationException>(() => reloaded.AddCustomModeler(new CustomModeler("97.1.0-custom", exe)));

            // GetModeler's result is cast back because removal takes a CustomModeler.
            reloaded.RemoveCustomModeler((CustomModeler)listed);
            Assert.False(reloaded.HasModeler("97.1.0-custom"));
            // A third, fresh collection shows that the removal was persisted as well.
            Assert.False(CreateModelerCollection().HasModeler("97.1.0-custom"));
        }

        [Fact]
        public void ABadCommandLineOrUrlIsRefused()
        {
            var parser = new CommandLineParser();

            // A positional argument after --file is left over and refused with this exact message.
            var leftover = Assert.Throws<VersionSelectorException>(() => parser.ParseCommandLineArguments(new[] { "--file=a.mpr", "extra" }));
            Assert.Equal("Wrong command line parameter specified.", leftover.Message);
            // Giving both --file and --url is refused too.
            Assert.Throws<VersionSelectorException>(() => parser.ParseCommandLineArguments(new[] { "--file=a.mpr", "--url=zenranix:app-store:42?modeler-version=9.0.0" }));
            // A URL without the modeler-version query is refused with a message naming the missing
            // parameter.
            var badUrl = Assert.Throws<VersionSelectorException>(() => parser.ParseCommandLineArguments(new[] { "--url=zenranix:app-store:42" }));
            Assert.StartsWith("The URL was not well-formed: The version parameter is required", badUrl.Message);

            // The project id is the part after "team-server:" and before the query, and the
            // version comes from modeler-version.
            var parameters = parser.ParseCommandLineArguments(new[] { "--url=zenranix:team-server:p-1?modeler-version=9.1.0" });
            Assert.Equal("p-1", parameters.ProjectId);
            Assert.Equal("9.1.0", parameters.Version);
        }

        [Fact]
        public void AnInstalledVersionIsFoundInTheRegistry()
        {
            // Mono's registry emulation stands for the machine's uninstall entries.
            const string uninstall = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            // A fresh product code per run keeps this entry from colliding with others and lets
            // finally delete exactly it.
            var productCode = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            using (var key = Registry.LocalMachine.CreateSubKey(uninstall + "\\" + productCode))
            {
                // The crawler is expected to report DisplayVersion as ModelerVersion, which the
                // Single filter below relies on.
                key.SetValue("DisplayName", "Zenranix 96.2.1");
                key.SetValue("DisplayVersion", "96.2.1.777");
                key.SetValue("InstallLocation", directory);
            }
            try
            {
                var found = new RegistryCrawler(container.Resolve<IFileSystem>()).GetInstalledModelers()
                    .Single(m => m.ModelerVersion == "96.2.1.777");
                Assert.IsType<MsiInstalledModeler>(found);
                Assert.Equal(ModelerType.Installed, found.Type);
                // The path is InstallLocation plus modeler/studiopro.exe, and this test creates no
                // file at that path.
                Assert.Equal(Path.Combine(directory, "modeler", "studiopro.exe"), found.ModelerExePath);
            }
            finally
            {
                // Removing the whole key in finally keeps the entry from outliving the test, even
                // on failure.
                Registry.LocalMachine.DeleteSubKeyTree(uninstall + "\\" + productCode);
            }
        }
    }
}
