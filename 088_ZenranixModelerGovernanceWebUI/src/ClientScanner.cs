/*
 * Adds a client library component to the bill of materials when the project's navigation has any
 * native profile or the modern web client is enabled. Every call also records, as a property on
 * the BOM's metadata component, whether the project is a native app. The client component's
 * version and package URL both come from the modeler version provider.
 */
using System.Linq;
using CycloneDX.Models;
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.CycloneDX;
using Zenranix.Governance.Purl;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;

using CycloneDxComponent = CycloneDX.Models.Component;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.Governance.WebUI
{
    [Service(typeof(IAppScanner))]
    public class ClientScanner : IAppScanner
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        public string Name => "Zenranix App Client Scanner";

        public ClientScanner(IModelerVersionProvider modelerVersionProvider)
        {
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public void Execute(Bom bom, IProject project)
        {
            // Either condition is enough, and the component is added at most once per call even
            // when both hold.
            if (ProjectUtil.GetNavigation(project).NativeProfiles.Any() || ModernWebClientUtil.IsModernClientEnabled(project))
            {
                AddClientComponent(bom, "zenranix");
            }

            // This runs whether or not the component was added, so it expects
            // bom.Metadata.Component to be non-null.
            bom.Metadata.Component.SetProperty("zenranix:capability:native_mobile", ProjectUtil.IsNativeApp(project).ToLowerString());
        }

        private void AddClientComponent(Bom bom, string client)
        {
            // The version comes from the modeler, and the same value goes into both the package
            // URL and the component.
            var version = modelerVersionProvider.GetVersion();
            var packageUrl = new PackageUrl(GovernanceConstants.ZenranixPackageUrlType, client, version, null, null, null);

            var component = SbomUtils.CreateComponent(
                client,
                "Zenranix Technology BV",
                "Zenranix Technology BV",
                string.Empty,
                string.Empty,
                version,
                CycloneDX.Models.Component.Classification.Library,
                null,
                packageUrl.ToString()
            );

            bom.Components.Add(component);
        }
    }
}
