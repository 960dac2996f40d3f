using System.Runtime.CompilerServices;
[assembly: InternalsVisibleTo("LegacyExtensions")]
[assembly: InternalsVisibleTo("Zenranix.StudioPro.ExtensionsAPI.Internal")]
[assembly: InternalsVisibleTo("UnitTests_Zenranix.StudioPro.Extensions")]
// The IDE's side of the API (it builds into Zenranix.Modeler, assembly studiopro): it hands UI extensions their CurrentApp.
[assembly: InternalsVisibleTo("studiopro")]
