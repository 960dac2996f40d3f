/*
 * One-time project conversion that gives each published OData service with a null or empty Version
 * the version "1.0.0" and then calls FixIDs on that service; services that already have a version
 * are left untouched.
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
    public class ConvertPublishedODataServiceVersionDefault : OneTimeConversionBase
    {
        #region IConversion implementation

        public override string Name
        {
            get
            {
                // The name comes from the class name, so renaming the class also changes the
                // conversion's Name.
                return nameof(ConvertPublishedODataServiceVersionDefault);
            }
        }

        public override void Convert(IProject project)
        {
            // Make sure all published OData services contain a default version
            foreach (PublishedODataService publishedODataService in ProjectUtil.GetDocuments<PublishedODataService>(project, false, true))
            {
                // A null Version and an empty string are both treated as missing and get the
                // default.
                if (string.IsNullOrEmpty(publishedODataService.Version))
                {
                    publishedODataService.Version = "1.0.0";
                    FixIDs(publishedODataService);
                }
            }
        }

        #endregion
    }
}
