/*
 * Declares the stored properties of a consumed OData service document. Each value is held in an
 * undo-aware wrapper owned by the document, so edits can be undone. The public constructor gives
 * every wrapper its starting value, taken either from the defaults declared on the other partial
 * class or from fixed values such as the timeout text 300. The private constructor chains to it
 * with an empty name. Accessors only read and write the wrapper value, except HttpConfiguration,
 * which rejects null and re-parents the new object.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration {
    // This is a generated class and its properties should not be changed, instead define a partial class in a separate file
    // Class generation tool:
    // ModelClassAttribute.GenModelClass(typeof(Zenranix.Modeler.Integration.ConsumedODataService));

    public partial class ConsumedODataService : DomainModels.RemoteEntitySourceDocument {
        /// <summary>
        /// Every wrapper must exist before any property is read, because the getters use them
        /// without null checks. Optional identifiers start as null, meaning nothing is chosen.
        /// HttpConfiguration starts as a new object owned by this document, so other code can use
        /// it without a null check.
        /// </summary>
        public ConsumedODataService(Projects.IFolder container, string name) : base(container, name) {
            metadataReferences = new UndoAwareList<MetadataReference>(this);
            _proxyType = new UndoAware<RequestProxyType>(this, DEFAULT_PROXY_TYPE);
            _proxyHostId = new UndoAware<ConstantIdentifier>(this, null);
            _proxyPortId = new UndoAware<ConstantIdentifier>(this, null);
            _proxyUsernameId = new UndoAware<ConstantIdentifier>(this, null);
            _proxyPasswordId = new UndoAware<ConstantIdentifier>(this, null);
            _httpConfiguration = new UndoAware<HttpConfiguration>(this, new HttpConfiguration(this));
            _configurationMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
            // The default timeout is stored as an expression parsed from the text 300 rather than
            // as a number, so the user can later replace it with any expression.
            _timeoutExpression = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("300"));
            _oDataVersion = new UndoAware<ODataVersion>(this, DEFAULT_O_DATA_VERSION);
            _lastUpdated = new UndoAware<string>(this, DEFAULT_LAST_UPDATED);
            _useQuerySegment = new UndoAware<bool>(this, DEFAULT_USE_QUERY_SEGMENT);
            _errorHandlingMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
        }
        
        /// <summary>
        /// Marked as used implicitly because nothing in this document calls it. It builds the
        /// service with an empty name.
        /// </summary>
        [Zenranix.Common.UsedImplicitly]
        private ConsumedODataService(Projects.IFolder container) : this(container, string.Empty) {}
        
        /// <summary>
        /// This is the only persistent and mergeable property declared here. The list itself is
        /// exposed, so callers change it in place and each change goes through the undo-aware list.
        /// </summary>
        [ModelProperty("MetadataReferences", RetentionType.Persistent, SdkName = "metadataReferences", Mergeable = true)]
        public IList<MetadataReference> MetadataReferences => metadataReferences;

        private readonly UndoAwareList<MetadataReference> metadataReferences;
        
        [ModelProperty("ProxyType", RetentionType.Volatile, SdkName = "proxyType")]
        public RequestProxyType ProxyType {
            get => _proxyType.Value;
            set => _proxyType.Value = value;
        }

        private readonly UndoAware<RequestProxyType> _proxyType;
        
        /// <summary>
        /// The four proxy constants are optional, and null means none is chosen. Check on the other
        /// partial class requires host and port only when ProxyType is Override and the settings do
        /// not come from a configuration microflow.
        /// </summary>
        [ModelProperty("ProxyHost", RetentionType.Volatile, SdkName = "proxyHost", Optional = true)]
        public ConstantIdentifier ProxyHostId {
            get => _proxyHostId.Value;
            set => _proxyHostId.Value = value;
        }

        private readonly UndoAware<ConstantIdentifier> _proxyHostId;
        
        [ModelProperty("ProxyPort", RetentionType.Volatile, SdkName = "proxyPort", Optional = true)]
        public ConstantIdentifier ProxyPortId {
            get => _proxyPortId.Value;
            set => _proxyPortId.Value = value;
        }

        private readonly UndoAware<ConstantIdentifier> _proxyPortId;
        
        [ModelProperty("ProxyUsername", RetentionType.Volatile, SdkName = "proxyUsername", Optional = true)]
        public ConstantIdentifier ProxyUsernameId {
            get => _proxyUsernameId.Value;
            set => _proxyUsernameId.Value = value;
        }

        private readonly UndoAware<ConstantIdentifier> _proxyUsernameId;
        
        [ModelProperty("ProxyPassword", RetentionType.Volatile, SdkName = "proxyPassword", Optional = true)]
        public ConstantIdentifier ProxyPasswordId {
            get => _proxyPasswordId.Value;
            set => _proxyPasswordId.Value = value;
        }

        private readonly UndoAware<ConstantIdentifier> _proxyPasswordId;
        
        [ModelProperty("HttpConfiguration", RetentionType.Volatile, SdkName = "httpConfiguration")]
        public HttpConfiguration HttpConfiguration {
            get => _httpConfiguration.Value;
            // Null is refused because Location, LocationConstant and Check dereference this
            // property without checking. Container is then set so the new configuration points
            // back to this document as its owner.
            set {
                if (value == null) {
                    throw new ArgumentNullException(nameof(value));
                }
                _httpConfiguration.Value = value;
                value.Container = this;
            }
        }

        private readonly UndoAware<HttpConfiguration> _httpConfiguration;
        
        [ModelProperty("ConfigurationMicroflow", RetentionType.Volatile, SdkName = "configurationMicroflow", Optional = true)]
        public MicroflowIdentifier ConfigurationMicroflowId {
            get => _configurationMicroflowId.Value;
            set => _configurationMicroflowId.Value = value;
        }
        private readonly UndoAware<MicroflowIdentifier> _configurationMicroflowId;
        
        /// <summary>
        /// The model marks this optional, but Check reports an error when it is null.
        /// </summary>
        [ModelProperty("TimeoutExpression", RetentionType.Volatile, SdkName = "timeoutExpression", Optional = true)]
        public MicroflowExpression TimeoutExpression {
            get => _timeoutExpression.Value;
            set => _timeoutExpression.Value = value;
        }

        private readonly UndoAware<MicroflowExpression> _timeoutExpression;
        
        /// <summary>
        /// This can disagree with the version found in the stored metadata. Check reports the
        /// mismatch and offers a task that copies the parsed version into this property.
        /// </summary>
        [ModelProperty("ODataVersion", RetentionType.Volatile, SdkName = "oDataVersion")]
        public ODataVersion ODataVersion {
            get => _oDataVersion.Value;
            set => _oDataVersion.Value = value;
        }

        private readonly UndoAware<ODataVersion> _oDataVersion;
        
        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        [ModelProperty("LastUpdated", RetentionType.Volatile, SdkName = "lastUpdated", IsPublic = true)]
        public string LastUpdated {
            get => _lastUpdated.Value;
            set => _lastUpdated.Value = value;
        }

        private readonly UndoAware<string> _lastUpdated;
        
        /// <summary>
        /// UpdateContract overwrites this from the metadata. Check reports an error when it is on
        /// and the parsed metadata explicitly says query segments are unsupported.
        /// </summary>
        [ModelProperty("UseQuerySegment", RetentionType.Volatile, SdkName = "useQuerySegment")]
        public bool UseQuerySegment {
            get => _useQuerySegment.Value;
            set => _useQuerySegment.Value = value;
        }

        private readonly UndoAware<bool> _useQuerySegment;
        
        [ModelProperty("ErrorHandlingMicroflow", RetentionType.Volatile, SdkName = "errorHandlingMicroflow", Optional = true)]
        public MicroflowIdentifier ErrorHandlingMicroflowId {
            get => _errorHandlingMicroflowId.Value;
            set => _errorHandlingMicroflowId.Value = value;
        }
        private readonly UndoAware<MicroflowIdentifier> _errorHandlingMicroflowId;
    }
}
