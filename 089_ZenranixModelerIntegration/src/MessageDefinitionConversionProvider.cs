/*
 * A service offering one one-time project conversion, the update of original names and paths in
 * message definitions, at weight 1. Each read of Conversions builds a new list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[Service]
internal class MessageDefinitionConversionProvider : IOneTimeConversionProvider
{
    public IEnumerable<IOneTimeConversion> Conversions => new List<IOneTimeConversion>{new MessageDefinitionUpdateOriginalNameAndPath()};

    public int Weight => 1;
}
