/*
 * Takes a URL string and returns another string from CensorParameters.
 */
namespace Zenranix.Modeler.Utility.Logging
{
    public interface IUrlCensor
    {
        string CensorParameters(string url);
    }
}
