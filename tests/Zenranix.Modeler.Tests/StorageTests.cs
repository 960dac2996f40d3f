/*
 * Defines a small stored model, an app root holding a list of modules, and tests the database
 * manager on it in temporary files. One test creates an .mpr in both formats and reads back the
 * metadata, the whole tree and a single unit, and counts the per-unit files. The other tests check
 * that a missing file, a file that is not a database, a database without metadata, and a second
 * .mpr sharing a format-2 contents folder are each refused with their own exception. Every test
 * writes under its own fresh folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Stored under the StorageTests model name; the module class below reads back with the type
    /// name StorageTests$Module.
    /// </summary>
    [ModelClass("StorageTests", "App")]
    public sealed class StoredApp : StorageUnit
    {
        /// <summary>
        /// Backing list of the Modules property; storage reads and fills it through that property,
        /// which has no setter.
        /// </summary>
        private readonly List<StoredModule> modules = new List<StoredModule>();

        /// <summary>
        /// The root has no container, so null is passed to the base.
        /// </summary>
        public StoredApp() : base(null)
        {
        }

        // As the program's app: the root unit is its own container.
        public override IStorageUnit StorageContainer
        {
            get => this;
            // The setter discards any value, so StorageContainer always returns the root itself.
            set { }
        }

        [ModelProperty("Name")]
        public string Name { get; set; }

        [ModelProperty("Modules")]
        public IList<StoredModule> Modules => modules;
    }

    [ModelClass("StorageTests", "Module")]
    public sealed class StoredModule : StorageUnit
    {
        /// <summary>
        /// Each module takes its app as container; after loading, its StorageContainer must be the
        /// loaded app.
        /// </summary>
        public StoredModule(StoredApp container) : base(container)
        {
        }

        [ModelProperty("Name")]
        public string Name { get; set; }
    }

    public class StorageTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own unique folder and
        /// the tests share no files.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), "zx-storage-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The folder exists only if a test wrote into it.
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
        }

        private IDatabaseManager CreateDatabaseManager(string productVersion = "10.0.0")
        {
            // As the program's start does: the manager from the container, initialised with the
            // storage assemblies, the root type and the versions written into new files.
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly));
            var databaseManager = container.Resolve<IDatabaseManager>();
            // Only the test assembly's types are stored, StoredApp is the root type and there are
            // no type converters; productVersion is what the metadata later reports.
            databaseManager.Init(new HashSet<Assembly> { typeof(StoredApp).Assembly }, typeof(StoredApp), Enumerable.Empty<StorageTypeConverter>(), productVersion, "12345");
            return databaseManager;
        }

        private static StoredApp CreateApp()
        {
            var app = new StoredApp { Name = "Orders" };
            app.Modules.Add(new StoredModule(app) { Name = "Sales" });
            app.Modules.Add(new StoredModule(app) { Name = "Stock" });
            return app;
        }

        [Fact]
        public void ACreatedMprReadsBackItsUnitsAndMetadataInBothFormats()
        {
            // Each format writes under its own subfolder, so format 2's contents folder never
            // meets format 1's file.
            ReadsBack(DatabaseFormat.Version1, "v1");
            ReadsBack(DatabaseFormat.Version2, "v2");
        }

        private void ReadsBack(DatabaseFormat format, string folder)
        {
            var databaseManager = CreateDatabaseManager();
            var path = Path.Combine(directory, folder, "App.mpr");
            var app = CreateApp();

            databaseManager.Create(path, format, app);

            var metadata = databaseManager.RetrieveMetadata(path);
            Assert.Equal(format, metadata.DatabaseFormat);
            Assert.Equal("10.0.0", metadata.ProductVersion);
            // The file was written with the schema of these same types, so the schema must be
            // identical.
            Assert.True(metadata.IsSchemaIdentical);

            var loaded = databaseManager.Do(path, db => db.Load<StoredApp>(new SilentProgressInfo()));
            Assert.Equal(app.ID, loaded.ID);
            Assert.Equal("Orders", loaded.Name);
            Assert.Equal(new[] { "Sales", "Stock" }, loaded.Modules.Select(m => m.Name).ToArray());
            // IDs are kept, so the loaded units have the identities of the originals, in the same
            // order.
            Assert.Equal(app.Modules.Select(m => m.ID), loaded.Modules.Select(m => m.ID));
            Assert.All(loaded.Modules, m => Assert.Same(loaded, m.StorageContainer));

            // The single-unit access the version control and merge code use reads the same file.
            var module = Zenranix.Modeler.Storage.Mpr.MprLoader.LoadUnit(path, app.Modules[1].ID);
            Assert.Equal(app.ID, module.ContainerID);
            Assert.Equal("Modules", module.ContainmentName);
            Assert.Equal("Stock", (string)module.RawContents["Name"]);
            // Raw contents hold the properties by their stored names, plus $Type, which joins the
            // model name and the class name with $.
            Assert.Equal("StorageTests$Module", (string)module.RawContents["$Type"]);

            // Format 2 keeps each unit's contents in a file of its own beside the .mpr.
            var contents = Path.Combine(directory, folder, "mprcontents");
            var unitFiles = Directory.Exists(contents)
                ? Directory.GetFiles(contents, "*.mxunit", SearchOption.AllDirectories).Length
                : 0;
            // Format 2 must write three unit files: the app and its two modules. Format 1 writes
            // none, and the missing folder counts as zero.
            Assert.Equal(format == DatabaseFormat.Version2 ? 3 : 0, unitFiles);
        }

        [Fact]
        public void AMissingFileIsRefused()
        {
            var databaseManager = CreateDatabaseManager();
            var path = Path.Combine(directory, "Missing.mpr");

            Assert.Throws<FileNotFoundException>(() => databaseManager.RetrieveMetadata(path));
            Assert.Throws<FileNotFoundException>(() => databaseManager.Do(path, db => db.RetrieveRootId()));
            // Neither call creates the file it was asked to read.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void AFileThatIsNoMprIsRefusedWithTheStoragesOwnErrors()
        {
            var databaseManager = CreateDatabaseManager();
            Directory.CreateDirectory(directory);

            // Not a database at all: a format error, which the program reports as "not a project file".
            var textFile = Path.Combine(directory, "Notes.mpr");
            File.WriteAllText(textFile, "These are notes, not an app. These are notes, not an app. These are notes, not an app. These are notes, not an app.");
            Assert.Throws<StorageFormatException>(() => databaseManager.RetrieveMetadata(textFile));

            // A database without the _MetaData table: a metadata error.
            var otherDatabase = Path.Combine(directory, "Other.mpr");
            // Pooling is off, so the file is released when the connection is disposed, before the
            // manager opens it.
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + otherDatabase + ";Pooling=False"))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE Things (Name TEXT);";
                command.ExecuteNonQuery();
            }
            Assert.Throws<StorageMetadataException>(() => databaseManager.RetrieveMetadata(otherDatabase));
        }

        [Fact]
        public void TheContentsFolderOfAFormat2MprServesNoOtherMpr()
        {
            var databaseManager = CreateDatabaseManager();
            var first = Path.Combine(directory, "First.mpr");
            databaseManager.Create(first, DatabaseFormat.Version2, CreateApp());

            // A second app in the same folder would share mprcontents: refused when created...
            var second = Path.Combine(directory, "Second.mpr");
            // Creating the second file fails and leaves no file behind.
            Assert.Throws<StorageMprNameDiscrepancyException>(() => databaseManager.Create(second, DatabaseFormat.Version2, CreateApp()));
            Assert.False(File.Exists(second));

            // ...and when the first file is opened under another name.
            File.Copy(first, second);
            Assert.Throws<StorageMprNameDiscrepancyException>(() => databaseManager.Do(second, db => db.Load<StoredApp>(new SilentProgressInfo())));
            // The first file still loads, so the refusal did not touch it.
            Assert.Equal("Orders", databaseManager.Do(first, db => db.Load<StoredApp>(new SilentProgressInfo())).Name);
        }
    }
}
