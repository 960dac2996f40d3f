/*
 * Holds two long durations: catalog API response and images download.
 */
namespace Zenranix.Modeler.DataHub.Catalog
{
    public class CatalogResponseDurations
    {
        public long CatalogApiResponseDuration { get; set; }
        public long ImagesDownloadResponseDuration { get; set; }
    }
}
