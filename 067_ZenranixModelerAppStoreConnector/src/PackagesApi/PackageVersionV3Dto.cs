/*
 * Shape of one template in a third-version response, with its uuid, texts, version, logo and
 * screenshots.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class PackageVersionV3Dto
    {
        [UsedImplicitly]
        public String UUID { get; set; }

        [UsedImplicitly]
        public String Title { get; set; }

        [UsedImplicitly]
        public String Description { get; set; }

        [UsedImplicitly]
        public String StudioProVersion { get; set; }

        [UsedImplicitly]
        public String LogoUrl { get; set; }

        /// <summary>
        /// A list of screenshots, each with a url and a type string.
        /// </summary>
        [UsedImplicitly]
        public List<ScreenshotDto> Screenshots { get; set; }
    }

    /// <summary>
    /// One screenshot entry as read from the response.
    /// </summary>
    public class ScreenshotDto
    {
        [UsedImplicitly]
        public string Url { get; set; }

        [UsedImplicitly]
        public string Type { get; set; }
    }
}
