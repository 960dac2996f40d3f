using System.Runtime.CompilerServices;

// The build providers are internal MEF exports; the data importer tests run them as the IDE does.
[assembly: InternalsVisibleTo("Zenranix.DataImporter.Implementations.Tests")]
