using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog;

[ModelClass("IntegrationOverview", "CatalogApi", SdkName = "IntegrationOverview$CatalogApi")]
public sealed class CatalogApi : SourceApi
{
    /// <summary>
    /// Empty strings mark the fields as unset; they are also the initial values given to the
    /// undo-aware fields.
    /// </summary>
    public const string DEFAULT_ENDPOINT_ID = "";
    public const string DEFAULT_VERSION = "";
    public const string DEFAULT_APPLICATION_ID = "";
    /// <summary>
    /// Unknown is the value a new or unset CatalogApi carries.
    /// </summary>
    public const EnvironmentType DEFAULT_ENVIRONMENT_TYPE = EnvironmentType.Unknown;
    public const string DEFAULT_VIEW_IN_CATALOG_URL = "";
    public const bool DEFAULT_VALIDATED = false;

    private readonly UndoAware<string> _endpointId;
    private readonly UndoAware<string> _version;
    private readonly UndoAware<string> _applicationId;
    private readonly UndoAware<EnvironmentType> _environmentType;
    private readonly UndoAware<string> _viewInCatalogUrl;
    private readonly UndoAware<bool> _validated;

    /// <summary>
    /// Every property is wrapped in UndoAware so changes are recorded for undo and redo in the
    /// model.
    /// </summary>
    public CatalogApi(IDocumentObject container) : base(container)
    {
        _endpointId = new UndoAware<string>(this, DEFAULT_ENDPOINT_ID);
        _version = new UndoAware<string>(this, DEFAULT_VERSION);
        _applicationId = new UndoAware<string>(this, DEFAULT_APPLICATION_ID);
        _environmentType = new UndoAware<EnvironmentType>(this, DEFAULT_ENVIRONMENT_TYPE);
        _viewInCatalogUrl = new UndoAware<string>(this, DEFAULT_VIEW_IN_CATALOG_URL);
        _validated = new UndoAware<bool>(this, DEFAULT_VALIDATED);
    }

    /// <summary>
    /// Unique identifier of an API.
    /// </summary>
    [ModelProperty("EndpointId", RetentionType.BigString, SdkName = "endpointId")]
    public string EndpointId
    {
        get => _endpointId.Value;
        set => _endpointId.Value = value;
    }

    /// <summary>
    /// The version of the defined data service.
    /// </summary>
    [ModelProperty("Version", RetentionType.BigString, SdkName = "version")]
    public string Version
    {
        get => _version.Value;
        set => _version.Value = value;
    }

    /// <summary>
    /// The identifier of the application that the Catalog API refers to.
    /// </summary>
    [ModelProperty("ApplicationId", RetentionType.BigString, SdkName = "applicationId")]
    public string ApplicationId
    {
        get => _applicationId.Value;
        set => _applicationId.Value = value;
    }

    /// <summary>
    /// The type of the environment in which the endpoint is published.
    /// </summary>
    [ModelProperty("EnvironmentType", RetentionType.BigString, SdkName = "environmentType")]
    public EnvironmentType EnvironmentType
    {
        get => _environmentType.Value;
        set => _environmentType.Value = value;
    }

    /// <summary>
    /// The view in catalog url of the Catalog API in its source catalog.
    /// </summary>
    [ModelProperty("ViewInCatalogUrl", RetentionType.BigString, SdkName = "viewInCatalogUrl")]
    public string ViewInCatalogUrl
    {
        get => _viewInCatalogUrl.Value;
        set => _viewInCatalogUrl.Value = value;
    }

    /// <summary>
    /// Has the API been validated?
    /// </summary>
    [ModelProperty("Validated", RetentionType.BigString, SdkName = "validated")]
    public bool Validated
    {
        get => _validated.Value;
        set => _validated.Value = value;
    }
}
