/*
 * Abstract model-document base for source API records such as CatalogApi; it only passes the
 * container to DocumentObject.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources;

[ModelClass("IntegrationOverview", "SourceApi", SdkName = "IntegrationOverview$SourceApi")]
public abstract class SourceApi : DocumentObject<IDocumentObject>
{
    protected SourceApi(IDocumentObject container) : base(container)
    {
    }
}
