/*
 * Carries four App Store identifier strings as settable properties, without any validation.
 */
namespace Zenranix.Modeler.Packages
{
    public class AppStoreInfo
    {
        public string AppStoreGuid { get; set; }
        public string AppStoreVersionGuid { get; set; }
        public string AppStoreVersion { get; set; }
        public string AppStorePackageId { get; set; }
    }
}
