using System.Runtime.CompilerServices;

// The test project reaches the Version Selector's internal classes.
[assembly: InternalsVisibleTo("Zenranix.VersionSelector.Tests")]
