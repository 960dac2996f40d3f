/*
 * Contract for fetching the list of features from the remote feature service.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DMServiceConnector
{
    public interface IDMService
    {
        IList<Feature> GetFeatures();
    }
}
