using System.Runtime.CompilerServices;

// The build extension (061) reads the services and helpers this assembly keeps internal.
[assembly: InternalsVisibleTo("Zenranix.DataImporter.ZenranixBuildExtension")]
[assembly: InternalsVisibleTo("Zenranix.DataImporter.Implementations.Tests")]
