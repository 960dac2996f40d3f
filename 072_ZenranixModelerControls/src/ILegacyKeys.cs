/*
 * A legacy key value that can be compared with another instance and turned into a string.
 */
namespace Zenranix.Modeler.Controls;

public interface ILegacyKeys
{
    bool Equals(ILegacyKeys keys);

    string ToString();
}
