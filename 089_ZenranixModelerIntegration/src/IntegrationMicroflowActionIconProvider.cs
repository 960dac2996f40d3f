/*
 * Maps each of the four integration microflow action types to its icon, once as a scalable image
 * and once as a size-taking legacy factory, and supplies both tables to the base provider through
 * overridden properties keyed by the same types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration
{
    [Utility.Service]
    public class IntegrationMicroflowActionIconProvider : MultiScaleIconProvider
    {
        protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image> {
            {typeof(RestCallAction), EtoIcons.MFCallRestService},
            {typeof(WebServiceCallAction), EtoIcons.MFCallWebService},
            {typeof(ImportAction), EtoIcons.MFImportMapping},
            {typeof(ExportAction), EtoIcons.MFExportMapping},
        };

        /// <summary>
        /// The legacy table holds functions, so an image is produced for whatever size is asked for
        /// rather than stored ahead.
        /// </summary>
        protected override Dictionary<Type, Func<IconSize, System.Drawing.Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<Type, Func<IconSize, System.Drawing.Image>>
        {
            { typeof(RestCallAction), Icons.MFCallRestServiceWithSize },
            { typeof(WebServiceCallAction), Icons.MFCallWebServiceWithSize },
            { typeof(ImportAction), Icons.MFImportMappingWithSize },
            { typeof(ExportAction), Icons.MFExportMappingWithSize },
        };
    }
}
