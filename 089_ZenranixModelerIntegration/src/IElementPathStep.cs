/*
 * One step of an element path: qualified element and type names, plus a storage string.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    public interface IElementPathStep
    {
        QName QualifiedElementName { get; }
        QName QualifiedTypeName { get; }

        [UsedImplicitly]
        string ToStorage();
    }
}
