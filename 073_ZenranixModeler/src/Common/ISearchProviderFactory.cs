/*
 * Exposes the single search provider that a factory hands out.
 */
namespace Zenranix.Modeler.Common
{
    public interface ISearchProviderFactory
    {
        ISearchProvider SearchProvider { get; }
    }
}
