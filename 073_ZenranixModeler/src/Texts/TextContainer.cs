/*
 * An immutable pairing of a storage unit and a name, both fixed at construction.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Texts
{
    public class TextContainer
    {
        public IStorageUnit Unit { get; }
        public string Name { get; }

        public TextContainer(IStorageUnit unit, string name)
        {
            Unit = unit;
            Name = name;
        }
    }
}
