/*
 * Links a modeler enumeration to an enumeration in a consumed OData service's schema. The link is
 * held as a service identifier plus the remote enumeration's full name, both in undo-aware fields.
 * SchemaEnumeration resolves the identifier to the service and finds the enumeration by full name.
 * Check uses that result to report an error when the enumeration is gone, or when the container's
 * remote value names differ from the schema's. For the mismatch it offers a task that realigns the
 * enumeration with the schema.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ODataRemoteEnumerationSource", SdkName = "Rest$ODataRemoteEnumerationSource")]
	public sealed class ODataRemoteEnumerationSource : RemoteEnumerationSource, ICheckable, IHasUsages
	{
		public const string DEFAULT_REMOTE_NAME = "";

		private readonly UndoAware<ConsumedODataServiceIdentifier> _consumedODataServiceId;
		private readonly UndoAware<string> _remoteName;

		/// <summary>
		/// Chains to the container constructor first so the undo-aware fields exist before these
		/// setters write to them. RemoteName is copied from the schema enumeration's FullName.
		/// </summary>
		public ODataRemoteEnumerationSource(DataContract.Schema.IEnumeration schemaEnumeration, ConsumedODataServiceIdentifier consumedODataServiceId, Enumerations.Enumeration container)
		  : this(container)
		{
			ConsumedODataServiceId = consumedODataServiceId;
			RemoteName = schemaEnumeration.FullName;
		}

		public ODataRemoteEnumerationSource(Enumerations.Enumeration container)
		  : base(container)
		{
			// A new source starts with no service identifier and the default remote name until
			// both are assigned.
			_consumedODataServiceId = new UndoAware<ConsumedODataServiceIdentifier>(this, null, false);
			_remoteName = new UndoAware<string>(this, DEFAULT_REMOTE_NAME, false);
		}

		[ModelProperty("ConsumedODataService", RetentionType.Runtime, SdkName = "consumedODataService", Optional = true)]
		public ConsumedODataServiceIdentifier ConsumedODataServiceId
		{
			get => _consumedODataServiceId.Value;
			set => _consumedODataServiceId.Value = value;
		}

		[ModelProperty("RemoteName", RetentionType.Runtime, SdkName = "remoteName")]
		public string RemoteName
		{
			get => _remoteName.Value;
			set => _remoteName.Value = value;
		}

		public override INamedDocumentIdentifier DocumentId => ConsumedODataServiceId;

		public override DataContract.Schema.IEnumeration SchemaEnumeration
		{
			get
			{
				var service = ConsumedODataService;
				if (service == null) {
					return null;
				}
				// Returns null when no enumeration in the resolved service's schema has a FullName
				// equal to RemoteName.
				return service.Schema.Enumerations.FirstOrDefault(e => e.FullName == RemoteName);
			}
		}

		public override string OriginalName => RemoteName;

		[CanBeNull]
		private ConsumedODataService ConsumedODataService {
			get {
				var serviceId = ConsumedODataServiceId;
				if (serviceId == null) {
					return null;
				}

				// Returns null when no identifier is set, so callers must handle an unset or
				// unresolved service.
				return serviceId.Resolve(this);
			}
		}

		public void Check(IProblems problems)
		{
			// With no service there is nothing to compare against, so no problem is reported at
			// all.
			if (ConsumedODataService == null) {
				return;
			}

			var schemaEnum = SchemaEnumeration;

			if (schemaEnum == null) {
				problems.AddError(ProblemDescriptions.CE4596__CONSUMED_ENUMERATION_NOT_IN_SERVICE(ConsumedODataServiceId.ToString())).At(this);
				return;
			}

			// Only values whose RemoteValue is an ODataRemoteEnumerationValue contribute a name,
			// so a value with another kind of remote value counts as missing. For example, local
			// names A, B against schema values B, A pass, while A against A, C fails.
			string[] containedValues = base.Container.Values.Select(value => value.RemoteValue)
				.OfType<ODataRemoteEnumerationValue>()
				.Select(v => v.RemoteName)
				.ToArray();

			var schemaValues = schemaEnum.Values;

			if (!containedValues.UnorderedEquals(schemaValues)) {
				var description = ProblemDescriptions.CE4590__CONSUMED_ENUMERATION_VALUES_MISMATCH(
					 containedValues.CommaSeparated(), schemaEnum.FullName, schemaValues.CommaSeparated()
				);

				// The error carries a deferred task instead of changing the enumeration during the
				// check.
				problems.AddError(description).At(this).AddTasks(UpdateEnumerationTask(schemaEnum));
			}
		}

		/// <summary>
		/// Nothing changes when the action is registered. When it is invoked,
		/// Container.AlignWithSchema runs inside an undoable "Update enumeration" document update,
		/// using the schema enumeration captured at check time.
		/// </summary>
		private System.Action<ITaskRegistry, IUpdaterFactory> UpdateEnumerationTask(DataContract.Schema.IEnumeration schemaEnumeration)
		{
			return (taskRegistry, updaterFactory) => {
				taskRegistry.RegisterAction(
					(LocalizableString)"Update enumeration to match OData service's metadata",
					() => updaterFactory.Create(GetProject()).UpdateDocument(Container, "Update enumeration", () => Container.AlignWithSchema(schemaEnumeration))
				);
			};
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the consumed service identifier as a usage of this object.
			addUsage(this, ConsumedODataServiceId, "Consumed O data service", null, null, true, false);
		}
	}
}
