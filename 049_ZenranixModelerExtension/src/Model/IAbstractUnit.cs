/*
 * Unit identified by a string Id and linked to its containing unit.
 */
namespace Zenranix.Modeler.Extension.Model;

public interface IAbstractUnit
{
    string Id { get; }

    IAbstractUnit Container { get; }
}
