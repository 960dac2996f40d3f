/*
 * Marks storage objects that add their texts to a TextOccurrences collection.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Texts
{
    public interface IHasTexts : IStorageObject
    {
        void CollectTexts(TextOccurrences occurrences);
    }
}
