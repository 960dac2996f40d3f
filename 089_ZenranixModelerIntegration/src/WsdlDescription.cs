/*
 * Stores an imported web service's description as a model object: its WSDL documents, schema
 * documents, service information, target namespace and a flag for whether imports carry schema
 * locations. The first WSDL entry and the first service act as the roots, and most lookups and
 * checks go through them. The Schema property builds its value lazily from the schema entries,
 * resolved against the root WSDL's location, and caches it. Check reports a missing root and stops
 * there; otherwise it reports imports without locations and schemas that fail to import, then lets
 * each service check itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Description;
using System.Xml.Schema;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("WebServices", "WsdlDescriptionImpl", SdkName="WebServices$WsdlDescription")]
    public sealed class WsdlDescription : DocumentObject<IDocumentObject>, IWsdlDescription
    {
        /// <summary>
        /// Cache for the Schema property; it stays null until a read succeeds, and a null result is
        /// recomputed on the next read.
        /// </summary>
        private Schema schema;

        private readonly IList<IWsdlEntry> wsdlEntries;
        private readonly IList<MxXmlSchemaEntry> schemaEntries;
        private readonly IList<IServiceInfo> services;
        private string targetNamespace;
        private bool importsHaveLocations;

        /// <summary>
        /// Exposes the backing list itself for storage; callers get read-only views and add through
        /// AddWsdlEntry.
        /// </summary>
        [ModelProperty("WsdlContentss", RetentionType.Delayed, SdkName= "wsdlEntries")]
        private IList<IWsdlEntry> WsdlEntriesStorage => this.wsdlEntries;
        public ReadOnlyList<IWsdlEntry> WsdlEntries => this.WsdlEntriesStorage.ReadOnly();
        public void AddWsdlEntry(IWsdlEntry wsdlEntry) => this.WsdlEntriesStorage.Add(wsdlEntry);

        [ModelProperty("SchemaContentss", RetentionType.Delayed, SdkName = "schemaEntries")]
        private IList<MxXmlSchemaEntry> SchemaEntriesStorage => this.schemaEntries;
        /// <summary>
        /// Returns the same list instance as SchemaEntriesStorage under a second property name with
        /// runtime retention.
        /// </summary>
        [ModelProperty("SchemaEntriesRuntime", RetentionType.AlwaysRuntime, SdkName = "schemaEntriesRuntime")]
        private IList<MxXmlSchemaEntry> SchemaEntriesRuntime => this.GetSchemaEntriesRuntime();
        public ReadOnlyList<MxXmlSchemaEntry> SchemaEntries => this.SchemaEntriesStorage.ReadOnly();
        public void AddSchemaEntry(MxXmlSchemaEntry schemaEntry) => this.SchemaEntriesStorage.Add(schemaEntry);

        /// <summary>
        /// Builds a new snapshot list of contents on every access.
        /// </summary>
        public ReadOnlyList<string> SchemaContents => this.SchemaEntriesStorage.Select(s => s.Contents).ToList().ReadOnly();

        [ModelProperty("Services", RetentionType.RuntimeAndDebug, SdkName = "services")]
        private IList<IServiceInfo> ServicesStorage => this.services;
        public ReadOnlyList<IServiceInfo> Services => this.ServicesStorage.ReadOnly();
        public void AddService(IServiceInfo serviceInfo) => this.ServicesStorage.Add(serviceInfo);

        /// <summary>
        /// Null when the container is not an IImportedWebService.
        /// </summary>
        public ImportedWebServiceIdentifier ImportedWebServiceIdentifier => (this.Container as IImportedWebService)?.Identifier;

        /// <summary>
        /// Valid means only that a root WSDL entry exists; nothing is parsed.
        /// </summary>
        public bool IsValid => this.RootWsdlEntry != null;

        public const string DEFAULT_TARGET_NAMESPACE = "";
        /// <summary>
        /// Indicates whether the wsdl imports use schema locations that are valid.
        /// </summary>
        public const bool DEFAULT_IMPORTS_HAVE_LOCATIONS = false;

        public WsdlDescription(IDocumentObject container) : base(container)
        {
            wsdlEntries = new List<IWsdlEntry>();
            schemaEntries = new List<MxXmlSchemaEntry>();
            services = new List<IServiceInfo>();
            targetNamespace = DEFAULT_TARGET_NAMESPACE;
            importsHaveLocations = DEFAULT_IMPORTS_HAVE_LOCATIONS;
        }

        [CanBeNull]
        public Schema Schema => schema ?? (schema = this.GetSchema());

        [CanBeNull]
        private Schema GetSchema()
        {
            // Null without a root entry; otherwise the root WSDL location is used when importing
            // the schema entries.
            return this.RootWsdlEntry == null ? null :
                new SchemaImporter().ImportSchemas(this.SchemaEntries, RootWsdlEntry.Location);
        }

        [ModelProperty("TargetNamespace", RetentionType.RuntimeAndDebug, SdkName = "targetNamespace")]
        public string TargetNamespace
        {
            get { return this.targetNamespace; }
            set { this.targetNamespace = value; }
        }

        [ModelProperty("ImportsHaveLocations", RetentionType.Delayed, SdkName = "importsHaveLocations")]
        public bool ImportsHaveLocations
        {
            get { return this.importsHaveLocations; }
            set { this.importsHaveLocations = value; }
        }

        /// <summary>
        /// Exact name match; returns the first matching service, or null if none matches.
        /// </summary>
        public IServiceInfo FindService(string serviceName) =>
            this.ServicesStorage.FirstOrDefault(s => s.Name == serviceName);

        public IOperationInfo FindOperation(string serviceName, string operationName) =>
            this.FindService(serviceName)?.FindOperation(operationName);

        /// <summary>
        /// Searches only the root service, unlike the overload that takes a service name.
        /// </summary>
        public IOperationInfo FindOperation(string operationName) => this.RootServiceInfo?.FindOperation(operationName);

        public IParameterInfo FindSimpleParameter(string serviceName, string operationName, IElementPath parameterPath, bool isHeaderParameter) =>
            this.FindOperation(serviceName, operationName)?.FindSimpleParameter(parameterPath, isHeaderParameter);

        public IParameterInfo FindComplexParameter(string serviceName, string operationName, string parameterName, bool isHeaderParameter) =>
            this.FindOperation(serviceName, operationName)?.FindComplexParameter(parameterName, isHeaderParameter);

        public void Check(IProblems problems)
        {
            // The later checks need the root WSDL entry, so this check returns early.
            if (!this.IsValid)
            {
                problems.AddError(ProblemDescriptions.CE0397__PLEASE_REIMPORT_SERVICE_DESCRIPTION).At(this);
                return;
            }

            // Only flags the object when the stored flag is false and the root WSDL's embedded
            // schemas reference external locations.
            if (!this.ImportsHaveLocations && this.HasImports())
            {
                problems.AddError(ProblemDescriptions.CE0398__THIS_VERSION_FEATURES_IMPROVEMENTS_IN_HANDLING_OF_WEB_SERVICES).At(this);
            }
            string schemaError;
            // The error text is not used; only the success result decides whether the problem is
            // reported.
            if (!this.CanImportSchema(out schemaError))
            {
                problems.AddError(ProblemDescriptions.CE6902__INVALID_WSDL_DESCRIPTION).At(this);
            }

            // Services are checked even when earlier errors were added.
            foreach (var serviceInfo in this.ServicesStorage)
            {
                serviceInfo.Check(problems);
            }
        }

        /// <summary>
        /// Calls GetSchema directly, bypassing the cache, so every call re-imports; only
        /// XmlSchemaException is caught, and any other exception propagates.
        /// </summary>
        public bool CanImportSchema(out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                GetSchema();
                return true;
            }
            catch (XmlSchemaException e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        private bool HasImports()
        {
            // Parses the root WSDL text again on each call.
            var serviceDescription = this.GetRootServiceDescription();
            if (serviceDescription == null)
            {
                return false;
            }
            foreach (XmlSchema schema in serviceDescription.Types.Schemas)
            {
                // Includes holds include, import and redefine entries; the first one with a schema
                // location makes this return true.
                foreach (XmlSchemaObject xt in schema.Includes)
                {
                    if (((XmlSchemaExternal)xt).SchemaLocation != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Root service info is the first service description of the service description collection.
        /// This is because, by convention, the root service info is the one associated with the
        /// wsdl on which the import is based.
        /// </summary>
        public IServiceInfo RootServiceInfo => this.Services.FirstOrDefault();

        [CanBeNull]
        public IWsdlEntry RootWsdlEntry => this.WsdlEntriesStorage.FirstOrDefault();

        /// <summary>
        /// Returns the same list as the schema entry storage, not a copy.
        /// </summary>
        private IList<MxXmlSchemaEntry> GetSchemaEntriesRuntime()
        {
            return this.schemaEntries;
        }

        /// <summary>
        /// Gets the root <see cref="ServiceDescription"/> of the wsdl.
        /// Returns <c>null</c> when there is no root wsdl entry.
        /// </summary>
        public ServiceDescription GetRootServiceDescription()
        {
            if (this.RootWsdlEntry == null)
            {
                return null;
            }
            // Parses the stored WSDL text on every call; the result is not cached.
            return ServiceDescription.Read(new StringReader(RootWsdlEntry.Contents));
        }

        public override string GetHelpPageName()
        {
            return "consumed-web-services";
        }
    }
}
