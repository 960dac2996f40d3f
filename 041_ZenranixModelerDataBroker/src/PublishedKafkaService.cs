/*
 * Models a published Kafka service as a named document in a project folder. It holds descriptive
 * strings, a list of published resources and three optional references to constants for the broker
 * URL, username and password. Each scalar setting lives in an UndoAware wrapper created in the
 * constructor with this document as owner, and each property reads or writes that wrapper's Value.
 * Check reports a missing broker URL with a quick-fix task that creates and assigns a URL
 * constant, a username or password set without the other, and an empty service name. BrokerUrl
 * resolves the referenced constant through the project, and CollectUsages reports the three
 * constant references.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DataBroker.Services;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DataBroker
{
    [UIName("Published Kafka service")]
    [ModelClass("Kafka", "PublishedKafkaService", SdkName = "Kafka$PublishedKafkaService")]
    public sealed class PublishedKafkaService : NamedDocument, IHasUsages
    {
        /// <summary>
        /// Defaults for a new service; the constructor repeats these values as literals, so the
        /// constants and the constructor agree only while both are kept equal.
        /// </summary>
        public const string DEFAULT_NAMESPACE = "DefaultNamespace";

        public const string DEFAULT_SERVICE_FEED = "";

        public const string DEFAULT_METADATA = "";

        public const string DEFAULT_SERVICE_NAME = "";

        public const string DEFAULT_VERSION = "1.0.0";

        public const string DEFAULT_SUMMARY = "";

        public const string DEFAULT_DESCRIPTION = "";

        /// <summary>
        /// Backing state for the model properties below; each wrapper is created once in the public
        /// constructor and never replaced, only its Value changes.
        /// </summary>
        private readonly UndoAware<string> _namespace;

        private readonly UndoAware<string> _serviceFeed;

        private readonly UndoAware<string> _metadata;

        private readonly UndoAware<string> _serviceName;

        /// <summary>
        /// Resources are held in an UndoAwareList owned by this document; the Resources property
        /// hands out this list itself, so callers add and remove items in place.
        /// </summary>
        private readonly UndoAwareList<PublishedKafkaResource> resources;

        private readonly UndoAware<string> _version;

        private readonly UndoAware<string> _summary;

        private readonly UndoAware<string> _description;

        /// <summary>
        /// The three broker references start as null, meaning not set; Check and CollectUsages read
        /// them through the properties.
        /// </summary>
        private readonly UndoAware<ConstantIdentifier> _brokerUrlId;

        private readonly UndoAware<ConstantIdentifier> _brokerUsernameId;

        private readonly UndoAware<ConstantIdentifier> _brokerPasswordId;
        /// <summary>
        /// Marked UsedImplicitly; it delegates to the public constructor with an empty name, so all
        /// wrappers are still created.
        /// </summary>
        [UsedImplicitly]
        private PublishedKafkaService(IFolder container)
            : this(container, "")
        {
        }

        /// <summary>
        /// Returns the default value of the constant referenced by BrokerUrlId, or an empty string
        /// when the project resolves no constant or the constant has no default value.
        /// </summary>
        public string BrokerUrl
        {
            get
            {
                return GetProject()
                    .Resolve<IConstant>(BrokerUrlId)?.DefaultValue ?? "";
            }
        }

        /// <summary>
        /// Path passed into the service descriptor, formed from the document ID, e.g. an ID that
        /// prints as abc gives /kafka/abc.
        /// </summary>
        public string Path
        {
            get
            {
                return $"/kafka/{ID}";
            }
        }

        public override void Check(IProblems problems)
        {
            // The base checks run first, then this service's own errors are added to the same
            // problem list.
            base.Check(problems);
            if (BrokerUrlId == null)
            {
                // The error carries a task that, when run, creates a constant named after this
                // document's Name and assigns it as BrokerUrlId.
                problems.AddError(ProblemDescriptions.CE5929__BROKER_REQUIRED)
                    .At(this).AddTasks(delegate(TaskRegistry taskRegistry)
                    {
                        KafkaServiceUrlConstantHelper.CreateAndAssignConstant(taskRegistry, this, Name);
                    });
            }
            // Username and password must be set together: a username with no password raises
            // CE2332, the reverse raises CE1083, and both null or both set raise neither.
            if (BrokerPasswordId == null && BrokerUsernameId != null)
            {
                problems.AddError(ProblemDescriptions.CE2332__BROKER_PASSWORD_REQUIRED_USERNAME_SPECIFIED).At(this);
            }
            if (BrokerUsernameId == null && BrokerPasswordId != null)
            {
                problems.AddError(ProblemDescriptions.CE1083__BROKER_USERNAME_REQUIRED_PASSWORD_SPECIFIED).At(this);
            }
            // Uses the same public static validator that callers can run on a candidate name
            // before assigning it.
            Option<ProblemDescription> serviceNameProblem = ValidateServiceName(ServiceName);
            if (serviceNameProblem.HasValue)
            {
                problems.AddError(serviceNameProblem.Value);
            }
        }

        /// <summary>
        /// Returns a problem for null, empty or whitespace-only names such as three spaces, and
        /// None otherwise; the name itself is not trimmed or changed.
        /// </summary>
        public static Option<ProblemDescription> ValidateServiceName(string serviceName)
        {
            if (string.IsNullOrWhiteSpace(serviceName))
            {
                return Option.Some<ProblemDescription>(ProblemDescriptions.CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY);
            }
            return (Option<ProblemDescription>)Option.None;
        }

        /// <summary>
        /// Each wrapper is created with this as owner and false as third argument; scalar strings
        /// start from the default values, broker references from null.
        /// </summary>
        public PublishedKafkaService(IFolder container, string name) : base(container, name)
        {
            _namespace = new UndoAware<string>(this, "DefaultNamespace", false);
            _serviceFeed = new UndoAware<string>(this, "", false);
            _metadata = new UndoAware<string>(this, "", false);
            _serviceName = new UndoAware<string>(this, "", false);
            resources = new UndoAwareList<PublishedKafkaResource>(this);
            _version = new UndoAware<string>(this, "1.0.0", false);
            _summary = new UndoAware<string>(this, "", false);
            _description = new UndoAware<string>(this, "", false);
            _brokerUrlId = new UndoAware<ConstantIdentifier>(this, null, false);
            _brokerUsernameId = new UndoAware<ConstantIdentifier>(this, null, false);
            _brokerPasswordId = new UndoAware<ConstantIdentifier>(this, null, false);
        }

        /// <summary>Namespace</summary>
        [ModelProperty("Namespace", RetentionType.Required, SdkName = "namespace")]
        public string Namespace
        {
            get
            {
                return _namespace.Value;
            }
            set
            {
                _namespace.Value = value;
            }
        }

        /// <summary>ServiceFeed</summary>
        [ModelProperty("ServiceFeed", RetentionType.Required, SdkName = "serviceFeed")]
        public string ServiceFeed
        {
            get
            {
                return _serviceFeed.Value;
            }
            set
            {
                _serviceFeed.Value = value;
            }
        }

        /// <summary>Metadata</summary>
        [ModelProperty("Metadata", RetentionType.Required, SdkName = "metadata")]
        public string Metadata
        {
            get
            {
                return _metadata.Value;
            }
            set
            {
                _metadata.Value = value;
            }
        }

        /// <summary>ServiceName</summary>
        [ModelProperty("ServiceName", RetentionType.Required, SdkName = "serviceName")]
        public string ServiceName
        {
            get
            {
                return _serviceName.Value;
            }
            set
            {
                _serviceName.Value = value;
            }
        }

        /// <summary>Resources</summary>
        [ModelProperty("Resources", RetentionType.Required, SdkName = "resources")]
        public IList<PublishedKafkaResource> Resources
        {
            get
            {
                return resources;
            }
        }

        /// <summary>Version</summary>
        [ModelProperty("Version", RetentionType.Required, SdkName = "version")]
        public string Version
        {
            get
            {
                return _version.Value;
            }
            set
            {
                _version.Value = value;
            }
        }

        /// <summary>Summary</summary>
        [ModelProperty("Summary", RetentionType.Required, SdkName = "summary")]
        public string Summary
        {
            get
            {
                return _summary.Value;
            }
            set
            {
                _summary.Value = value;
            }
        }

        /// <summary>Description</summary>
        [ModelProperty("Description", RetentionType.Required, SdkName = "description")]
        public string Description
        {
            get
            {
                return _description.Value;
            }
            set
            {
                _description.Value = value;
            }
        }

        /// <summary>Url of the broker</summary>
        [ModelProperty("BrokerUrl", RetentionType.Required, SdkName = "brokerUrl", Optional= true)]
        public ConstantIdentifier BrokerUrlId
        {
            get
            {
                return _brokerUrlId.Value;
            }
            set
            {
                // Only the reference is stored; whether it resolves to a constant is settled when
                // BrokerUrl is read.
                _brokerUrlId.Value = value;
            }
        }

        /// <summary>Username of the broker</summary>
        [ModelProperty("BrokerUsername", RetentionType.Required, SdkName = "brokerUsername", Optional= true)]
        public ConstantIdentifier BrokerUsernameId
        {
            get
            {
                return _brokerUsernameId.Value;
            }
            set
            {
                _brokerUsernameId.Value = value;
            }
        }

        /// <summary>Password of the broker</summary>
        [ModelProperty("BrokerPassword", RetentionType.Required, SdkName = "brokerPassword", Optional= true)]
        public ConstantIdentifier BrokerPasswordId
        {
            get
            {
                return _brokerPasswordId.Value;
            }
            set
            {
                _brokerPasswordId.Value = value;
            }
        }

        /// <summary>
        /// Reports each of the three broker references with a readable label, passing the
        /// identifier even when it is null.
        /// </summary>
        public void CollectUsages(AddUsageCallback usages)
        {
            usages(this, BrokerUrlId, "Broker url");
            usages(this, BrokerUsernameId, "Broker username");
            usages(this, BrokerPasswordId, "Broker password");
        }
    }
}
