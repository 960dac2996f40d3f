/*
 * Defines a catalog connector that reports whether it is active, searches by query text, fetches
 * service details by URL, and raises PropertyChanged.
 */
using System.ComponentModel;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration {
    public interface ICatalog : Zenranix.Modeler.Common.IConnectorData {
        bool CatalogIsActive { get; }
        Result<Catalog.SearchResult> Search(string query);
        Result<Catalog.ServiceDetails> GetServiceDetails(string url);
        event PropertyChangedEventHandler PropertyChanged;
    }
}
