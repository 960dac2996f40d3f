/*
 * Model document for a consumed Kafka service. It holds the service feed text, the metadata
 * contract with its references, and three constant references for broker URL, username and
 * password, all in undo-aware fields. The feed text is parsed on demand into a cached ServiceFeed,
 * whose collections map entity names to topic names; GetRemoteEntitySource uses that map to build
 * Kafka entity sources. The metadata is read lazily into a schema, and assigning Metadata drops
 * the cached schema. UpdateContract and UpdateServiceState set ServiceState, which CanUpdate
 * reads, and Check reports a missing broker URL, a username or password set without the other, and
 * an unparseable feed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DataBroker.Services;
using Zenranix.Modeler.DataBroker.Services.Kafka;
using Zenranix.Modeler.DataBroker.Utils;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Undo;
using IEntity = Zenranix.Modeler.DomainModels.IEntity;
using IDocumentObject = Zenranix.Modeler.Common.IDocumentObject;

namespace Zenranix.Modeler.DataBroker
{
    [UINameAttribute("Consumed Kafka service")]
    [ModelClass("Kafka", "ConsumedKafkaService", SdkName = "Kafka$ConsumedKafkaService")]
    public sealed class ConsumedKafkaService : RemoteEntitySourceDocument, IHasUsages
    {
        /// <summary>
        /// Resolved from the service locator on first use, and BuildSchema is its only user here.
        /// </summary>
        private Lazy<IDataBrokerODataMetadataReader> ODataMetadataReader { get; } = new Lazy<IDataBrokerODataMetadataReader>(() => ServiceLocator.Resolve<IDataBrokerODataMetadataReader>()); 
        
        /// <summary>
        /// Created in the public constructor; the private constructor chains to it, so every
        /// instance has these fields.
        /// </summary>
        private UndoAwareList<MetadataReference> metadataReferences;
        private UndoAware<string> _serviceFeed;
        private UndoAware<ConstantIdentifier> _brokerUrlId;
        private UndoAware<ConstantIdentifier> _brokerUsernameId;
        private UndoAware<ConstantIdentifier> _brokerPasswordId;
        /// <summary>
        /// Null means no schema has been built since the last Metadata assignment; Schema then
        /// creates a new Lazy.
        /// </summary>
        private Lazy<ISchema> schema;
        /// <summary>
        /// Cached parse of the ServiceFeed text; assigning ServiceFeed does not clear it,
        /// SetServiceDetails does.
        /// </summary>
        private ServiceFeed _parsedServiceFeed;

        /// <summary>
        /// Casts the base identifier; the document type creates a ConsumedKafkaServiceIdentifier
        /// for these documents.
        /// </summary>
        public new ConsumedKafkaServiceIdentifier Identifier => (ConsumedKafkaServiceIdentifier)base.Identifier;

        public override ISchema Schema
        {
            get
            {
                // Recreated after Metadata is assigned, so the next read parses the new contract;
                // BuildSchema gives null for empty metadata.
                if (this.schema == null)
                {
                    this.schema = new Lazy<ISchema>(this.BuildSchema);
                }
                return this.schema.Value;
            }
        }

        public new string Metadata
        {
            get { return base.Metadata; }
            set
            {
                // Dropping the Lazy makes Schema rebuild from the new value on its next read.
                this.schema = null;
                base.Metadata = value;
            }
        }
        public const string DEFAULT_SERVICE_FEED = "";

        public ServiceFeed ParsedServiceFeed
        {
            get
            {
                // A failed parse leaves the cache null, so each later read tries again, and Check
                // reports the null as a feed error.
                if (_parsedServiceFeed == null && !string.IsNullOrEmpty(ServiceFeed))
                {
                    try
                    {
                        _parsedServiceFeed = ServiceFeedParser.Parse(ServiceFeed);
                    }
                    catch
                    { }
                }
                return _parsedServiceFeed;
            }
            // Lets a caller supply a feed it has already parsed, as the factory does, so no parse
            // happens here.
            set { _parsedServiceFeed = value; }
        }

        #region Factory methods

        public ConsumedKafkaService(IFolder container, string name)
            : base(container, name)
        {
            metadataReferences = new UndoAwareList<MetadataReference>(this);
            _serviceFeed = new UndoAware<string>(this, DEFAULT_SERVICE_FEED);
            _brokerUrlId = new UndoAware<ConstantIdentifier>(this);
            _brokerUsernameId = new UndoAware<ConstantIdentifier>(this);
            _brokerPasswordId = new UndoAware<ConstantIdentifier>(this);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name so that the undo-aware fields exist.
        /// </summary>
        [UsedImplicitly]
        private ConsumedKafkaService(IFolder container)
            : this(container, "")
        {
        }

        #endregion

        #region ModelPropertys

        [ModelProperty("MetadataReferences", RetentionType.Persisted, SdkName = "metadataReferences")]
        public IList<MetadataReference> MetadataReferences => metadataReferences;

        [ModelProperty("ServiceFeed", RetentionType.Persisted, SdkName = "serviceFeed")]
        public string ServiceFeed
        {
            get { return this._serviceFeed.Value; }
            set { this._serviceFeed.Value = value; }
        }

        /// <summary>
        /// Optional as a model property, but Check reports an error while no broker URL constant is
        /// set.
        /// </summary>
        [ModelProperty("BrokerUrl", RetentionType.Referenced, SdkName = "brokerUrl", Optional = true)]
        public ConstantIdentifier BrokerUrlId
        {
            get => this._brokerUrlId.Value;
            set => this._brokerUrlId.Value = value;
        }
        
        /// <summary>
        /// Username and password must be set together or left out together; Check reports either
        /// one alone.
        /// </summary>
        [ModelProperty("BrokerUsername", RetentionType.Referenced, SdkName = "brokerUsername", Optional = true)]
        public ConstantIdentifier BrokerUsernameId
        {
            get => this._brokerUsernameId.Value;
            set => this._brokerUsernameId.Value = value;
        }
        
        [ModelProperty("BrokerPassword", RetentionType.Referenced, SdkName = "brokerPassword", Optional = true)]
        public ConstantIdentifier BrokerPasswordId
        {
            get => this._brokerPasswordId.Value;
            set => this._brokerPasswordId.Value = value;
        }

        #endregion
        
        public override RemoteEntitySource GetRemoteEntitySource(Integration.DataContract.Schema.IEntity schemaEntity)
        {
            // The topic is found by matching the entity name to a collection title in the parsed
            // feed.
            var topicNameForEntityResult = GetTopicName(ParsedServiceFeed, schemaEntity.Name);
            // Throws instead of returning null when the feed is unparsed or has no collection with
            // a matching title.
            if (topicNameForEntityResult.Failed)
                throw new KafkaTopicNotFoundException(topicNameForEntityResult.ErrorMessage);

            // SourceDocumentId links the source back to this document, which FilterEntities relies
            // on.
            return new KafkaRemoteEntitySource(null)
            {
                RemoteName = schemaEntity.Name,
                SourceDocumentId = Identifier,
                TopicName = topicNameForEntityResult.Value,
            };
        }

        public override RemoteAssociationSource GetRemoteAssociationSource(Integration.DataContract.Schema.IAssociation schemaAssociation)
        {
            return null;
        }

        // A Kafka contract carries no enumerations: like associations, they have no remote source.
        public override Zenranix.Modeler.Enumerations.RemoteEnumerationSource GetRemoteEnumerationSource(Integration.DataContract.Schema.IEnumeration schemaEnumeration) => null;

        public override Zenranix.Modeler.Enumerations.RemoteEnumerationValue GetRemoteEnumerationValue(string value) => null;

        public override Option<Zenranix.Modeler.Enumerations.IEnumeration> GetEnumeration(Integration.DataContract.Schema.IEnumeration schemaEnumeration) => Option.None;

        /// <summary>
        /// The contract type the Data Hub's Kafka handler accepts.
        /// </summary>
        public override string GetContractType() => "Kafka_1_0";

        protected override IEnumerable<IEntity> FilterEntities(IEnumerable<IEntity> entitiesToFilter)
        {
            // Keeps only entities whose source is a Kafka entity source pointing at this
            // document's identifier; entities of other documents or source kinds are dropped.
            return entitiesToFilter.Where(entity => entity.Source is KafkaRemoteEntitySource source && source.SourceDocumentId == this.Identifier);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // The attached task creates a broker URL constant named after this document and
            // assigns it.
            if (BrokerUrlId == null)
            {
                problems.AddError(ProblemDescriptions.CE5929__BROKER_REQUIRED)
                    .At(this)
                    .AddTasks(
                        taskRegistry =>
                        {
                            KafkaServiceUrlConstantHelper.CreateAndAssignConstant(taskRegistry, this, this.Name);
                        });
            }

            // This check and the next one together require the credentials to come as a pair.
            if (BrokerPasswordId == null && BrokerUsernameId != null)
            {
                problems.AddError(ProblemDescriptions.CE2332__BROKER_PASSWORD_REQUIRED_USERNAME_SPECIFIED)
                    .At(this);
            }
            
            if (BrokerUsernameId == null && BrokerPasswordId != null)
            {
                problems.AddError(ProblemDescriptions.CE1083__BROKER_USERNAME_REQUIRED_PASSWORD_SPECIFIED)
                    .At(this);
            }

            // Null covers both empty feed text and text that the parser rejected.
            if (ParsedServiceFeed == null)
            {
                problems.AddError(ProblemDescriptions.CE5221__THERE_ISSUE_WITH_SERVICE_FEED_DEFINITION_SERVICE(Name))
                    .At(this);
            }
        }

        private ISchema BuildSchema()
        {
            // Empty or null metadata gives a null schema without a read; the metadata references
            // are passed along with the main contract.
            if (!String.IsNullOrEmpty(this.Metadata))
                return ODataMetadataReader.Value.Read(this.Metadata, this.MetadataReferences).Schema;

            else
                return null;
        }

        public static Result<string> GetTopicName(ServiceFeed serviceFeed, string entityName)
        {
            // A null feed, no matching title or a match without href all yield null and so a
            // failure, and SingleOrDefault throws when two collections share the title; e.g. a
            // collection titled Order with href orders.v1 gives Success("orders.v1") for entity
            // Order, while entity Customer fails.
            var topicName = serviceFeed?.Workspace.Collections.SingleOrDefault(c => c.Title == entityName)?.Href;
            if (topicName == null)
            {
                return Result.Failure<string>(ProblemDescriptions.CE4265__MISSING_TOPIC_NAME_ENTITY(entityName).Message);
            }

            return Result.Success(topicName);
        }
        
        public void SetServiceDetails(DataHubServiceDetailsData serviceDetails)
        {
            // ServiceFeed is replaced first, then the cache is cleared, so ParsedServiceFeed
            // parses the new text on its next read.
            ServiceName = serviceDetails.Name;
            Version = serviceDetails.Version;
            CatalogUrl = serviceDetails.CatalogUrl.ToString();
            ServiceFeed = serviceDetails.ServiceFeed;
            _parsedServiceFeed = null;
            ServiceState = RemoteServiceState.Available;
        }

        /// <summary>
        /// Public entry for refreshing the contract from an endpoint; its arguments are marked
        /// NotNull, whereas UpdateContract accepts a null endpoint id.
        /// </summary>
        public void UpdateContractWithEndpoint([NotNull]string endpointId, EnvironmentType environmentType, [NotNull]ODataMetadata metadata)
        {
            UpdateContract(endpointId, environmentType, metadata);
        }


        private void UpdateContract([CanBeNull] string endpointId, EnvironmentType environmentType, ODataMetadata metadata)
        {
            EndpointId = endpointId;
            EnvironmentType = environmentType;
            ServiceState = RemoteServiceState.Available;
            // Goes through the Metadata setter above, so the cached schema is dropped.
            Metadata = metadata.Content;
            // References are replaced as a whole and each is re-parented to this document.
            MetadataReferences.Clear();
            MetadataReferences.AddRange(metadata.MetadataReferences);
            MetadataReferences.ForEach(reference => reference.Container = this);
            MetadataHash = metadata.Hash;
            // Called with no values, this sets ServiceState to Available again, as no change is
            // known.
            ResetServiceState();
        }

        public void ResetServiceState()
        {
            UpdateServiceState(Option.None, Option.None);
        }

        /// <summary>
        /// Only values that are present and differ count as changes; e.g. version "2" against
        /// stored "1" with no hash gives VersionChanged; no known change gives Available.
        /// </summary>
        public void UpdateServiceState(Option<string> version, Option<string> metadataHash)
        {
            // Exists is false for an absent value, so a missing input never counts as a change.
            var versionIsDifferent = version.Exists(value => value != Version);
            var metadataHashIsDifferent = metadataHash.Exists(value => value != MetadataHash);

            // E.g. version "2" against "1" and hash "b" against "a" gives
            // VersionAndContractChanged.
            if (versionIsDifferent && metadataHashIsDifferent)
            {
                ServiceState = RemoteServiceState.VersionAndContractChanged;
            }
            else if (versionIsDifferent)
            {
                ServiceState = RemoteServiceState.VersionChanged;
            }
            else if (metadataHashIsDifferent)
            {
                ServiceState = RemoteServiceState.ContractChanged;
            }
            else if (version.HasValue)
            {
                ServiceState = RemoteServiceState.Available;
            }
            else
            {
                ServiceState = RemoteServiceState.Available;
            }
        }

        public override bool CanUpdate()
        {
            // Only the three changed states allow an update; Available or an absent state gives
            // false.
            return ServiceState.Exists(s =>
                s == RemoteServiceState.VersionChanged
                || s == RemoteServiceState.ContractChanged
                || s == RemoteServiceState.VersionAndContractChanged);
        }

        public void CollectUsages(AddUsageCallback usages)
        {
            // Reports the three broker constants under their labels, passing each identifier as
            // stored, which may be null.
            usages(this, BrokerUrlId, "Broker url");
            usages(this, BrokerUsernameId, "Broker username");
            usages(this, BrokerPasswordId, "Broker password");
        }
    }
}
