using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	/// <summary>
	/// The published webservice (WSDL) document.
	/// </summary>
	[ModelClass("WebServices", "PublishedService")]
	[UIName("Published web service")]
	public class PublishedWebService : PublishedServiceBase
	{
		/// <summary>
		/// This field and the Old* properties hold the service's earlier document-level settings,
		/// which are still stored under their old model names.
		/// </summary>
		private readonly List<PublishedOperation> oldOperations;
		private HeaderAuthentication oldHeaderAuthentication;

		public PublishedWebService(IFolder container, string name)
			: base(container, name)
		{
		}

		/// <summary>
		/// Gets the first <see cref="VersionedService"/>. If none is present, a new one is created.
		/// </summary>
		public VersionedService VersionedService
		{
			// Reading this property can change the document: the first read on an empty list adds
			// a Consumable version.
			get
			{
				if (!VersionedServices.Any())
				{
					var service = new VersionedService(this);
					service.AppServiceState = AppServiceState.Consumable;
					VersionedServices.Add(service);
				}

				// The first service in list order, which is not necessarily the one with the
				// highest version number.
				return VersionedServices.First();
			}

		}

		/// <summary>
		/// Only this constructor creates the operations list, so OldOperations is null for
		/// instances built through the public constructor.
		/// </summary>
		[UsedImplicitly]
		private PublishedWebService(FolderBase container) : base(container, "")
		{
			oldOperations = new List<PublishedOperation>();
		}

		/// <summary>
		/// Gets or sets the namespace address of the service.
		/// </summary>
		[ModelProperty("TargetNamespace", RetentionType.Default)]
		public string OldTargetNamespace
		{
			get; set;
		}

		/// <summary>
		/// Gets the ordered list of operations.
		/// </summary>
		[ModelProperty("Operations", RetentionType.Default, Mergeable = true)]
		public List<PublishedOperation> OldOperations
		{
			get { return oldOperations; }
		}

		/// <summary>
		/// Gets whether the header authentication has been set.
		/// </summary>
		public bool OldAuthorizationSet
		{
			get; private set;
		}

		/// <summary>
		/// Specifies the kind of header based authentication we use
		/// </summary>
		[ModelProperty("HeaderAuthentication", RetentionType.Default)]
		public HeaderAuthentication OldHeaderAuthentication {
			get { return oldHeaderAuthentication; }
			// Assigning any value, null included, marks the authentication as set, so
			// OldAuthorizationSet shows that it was assigned even when the value is null.
			set {
				oldHeaderAuthentication = value;
				OldAuthorizationSet = true;
			}
		}

		/// <summary>
		/// Gets or sets the import mapping which is invoked to translate the request into elements of the domain model.
		/// </summary>
		[ModelProperty("ImportMapping", RetentionType.Default)]
		public ImportMappingIdentifier OldImportMappingId
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the microflow for the custom header processing.
		/// </summary>
		[ModelProperty("HeaderMicroflow", RetentionType.Default)]
		public MicroflowIdentifier OldHeaderMicroflowId
		{
			get; set;
		}

		public override string GetHelpPageName()
		{
			return "Published+Web+Services";
		}
	}
}
