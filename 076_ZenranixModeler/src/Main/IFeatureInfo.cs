/*
 * Exposes a feature's end-of-life status and message, looked up by feature ID; the lookup may
 * return null.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
    public interface IFeatureInfo
    {
        bool IsEndOfLife { get; }
        string EndOfLifeMessage { get; }
    }

    public interface IFeatureInfoProvider
    {
        [CanBeNullAttribute]
        IFeatureInfo GetFeatureInfo(string featureID);
    }
}
