/*
 * Models a published web service document. Its properties are tied by attribute to stored model
 * names, and it exposes one versioned service that is created on first read. Reading
 * VersionedService adds a consumable VersionedService to the inherited VersionedServices
 * collection when that collection is empty, then returns the first entry. Assigning the header
 * authentication also records that an assignment happened.
 */
using System.Linq;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices
{
    [ModelClass("WebServices", "PublishedService")]
    [UIName("Published web service")]
    public class PublishedWebService : PublishedServiceBase
    {
        private readonly List<PublishedOperation> oldOperations;
        private HeaderAuthentication oldHeaderAuthentication;

        public PublishedWebService(IFolder container, string name) : base(container, name)
        {
        }

        public VersionedService VersionedService
        {
            get
            {
                // Creation happens only while the collection is empty, so later reads add nothing
                // and keep returning the same first entry.
                if (!VersionedServices.Any())
                {
                    var versionedService = new VersionedService(this);
                    versionedService.SetAppServiceState(AppServiceState.Consumable);
                    VersionedServices.Add(versionedService);
                }

                return VersionedServices.First();
            }
        }

        /// <summary>
        /// This constructor takes only the container, passes an empty name to the base and creates
        /// the list returned by OldOperations.
        /// </summary>
        [UsedImplicitly]
        private PublishedWebService(FolderBase container) : base(container, "")
        {
            oldOperations = new List<PublishedOperation>();
        }

        [ModelProperty("TargetNamespace", RetentionType.Default)]
        public string OldTargetNamespace { get; set; }

        [ModelProperty("Operations", RetentionType.Default, Mergeable = true)]
        public List<PublishedOperation> OldOperations
        {
            get { return oldOperations; }
        }

        public bool OldAuthorizationSet { get; private set; }

        [ModelProperty("HeaderAuthentication", RetentionType.Default)]
        public HeaderAuthentication OldHeaderAuthentication
        {
            get { return oldHeaderAuthentication; }
            // The flag is raised on every assignment, including null, so OldAuthorizationSet
            // separates an explicit null from a property never assigned.
            set { oldHeaderAuthentication = value; OldAuthorizationSet = true; }
        }

        [ModelProperty("ImportMapping", RetentionType.Default)]
        public ImportMappingIdentifier OldImportMappingId { get; set; }

        [ModelProperty("HeaderMicroflow", RetentionType.Default)]
        public MicroflowIdentifier OldHeaderMicroflowId { get; set; }

        public override string GetHelpPageName()
        {
            return "Published+Web+Services";
        }
    }
}
