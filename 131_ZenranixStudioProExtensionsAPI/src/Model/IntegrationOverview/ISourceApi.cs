namespace Zenranix.StudioPro.ExtensionsAPI.Model.IntegrationOverview;

/// <summary>
/// The API in a catalog that a document was made from.
/// </summary>
public interface ISourceApi : IElement
{
}
