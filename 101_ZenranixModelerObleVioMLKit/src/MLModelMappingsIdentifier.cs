/*
 * Identifier for the MLModelMappings object inside an ML mapping document, combining the
 * document's identifier with a name; MLModelMappings.Identifier creates it.
 */
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MLKit;

public class MLModelMappingsIdentifier : IdentifierWithParent<MLModelMappingsIdentifier, IMLModelMappings, MLMappingDocument>
{
    public MLModelMappingsIdentifier(Identifier<MLMappingDocument> parentId, string name) : base(parentId, name)
    {
    }

    protected override IEnumerable<IMLModelMappings> GetObjectsInSameScope(MLMappingDocument parent)
    {
        throw new NotImplementedException();
    }
}
