using System.Runtime.CompilerServices;
[assembly: InternalsVisibleTo("LegacyExtensions")]
[assembly: InternalsVisibleTo("Zenranix.StudioPro.ExtensionsAPI.Internal")]
[assembly: InternalsVisibleTo("UnitTests_Zenranix.StudioPro.Extensions")]
