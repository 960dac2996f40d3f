/*
 * One-time project conversion that sets the OData version of every published OData service
 * returned by ProjectUtil.GetDocuments to OData3 and then calls FixIDs on it.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    public class ConvertPublishedODataVersion : OneTimeConversionBase
    {
        #region IConversion implementation

        public override string Name
        {
            get
            {
                return nameof(ConvertPublishedODataVersion);
            }
        }

        public override void Convert(IProject project)
        {
            // Set the OData3 version on all published OData services
            foreach (PublishedODataService publishedODataService in ProjectUtil.GetDocuments<PublishedODataService>(project, false, true))
            {
                // The current value is not checked, so a service set to any other OData version is
                // overwritten with OData3.
                publishedODataService.ODataVersion = PublishedODataVersion.OData3;
                FixIDs(publishedODataService);
            }
        }

        #endregion
    }
}
