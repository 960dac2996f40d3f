namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The parts of an application's root URL that an OpenAPI document of a published REST
    /// service is written against; made by PublishedRestService.OpenApiParameters.
    /// </summary>
    public class OpenApiParameters
    {
        /// <summary>
        /// Host and port, e.g. "localhost:8080".
        /// </summary>
        public string Host { get; set; }

        public string Scheme { get; set; }

        /// <summary>
        /// The absolute root URL, ending in "/".
        /// </summary>
        public string ApplicationRootUrl { get; set; }

        /// <summary>
        /// The path of the root URL, ending in "/".
        /// </summary>
        public string ApplicationRootUrlPath { get; set; }
    }
}
