namespace Zenranix.Modeler.Integration.DataHub
{
    /// <summary>
    ///  Measurements of the response durations from the Catalog API
    /// </summary>
    public class CatalogResponseDurations
    {
        /// <summary>
        /// Durations of the catalog API call and of the image downloads.
        /// </summary>
        public long CatalogApiResponseDuration { get; set; }
        public long ImagesDownloadResponseDuration { get; set; }
    }
}
