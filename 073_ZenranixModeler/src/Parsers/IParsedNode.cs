/*
 * Exposes a readable and writable TextRange for each parsed node.
 */
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Parsers;

public interface IParsedNode
{
    TextRange Range { get; set; }
}
