/*
 * Loads and saves a list of features as returned by the feature service.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DMServiceConnector;

namespace Zenranix.Modeler.Main
{
    public interface IFeatureCache
    {
        IList<Feature> Load();
        void Save(IEnumerable<Feature> features);
    }
}
