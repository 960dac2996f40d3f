/*
 * Identifier for the input or output entity mappings of an ML mapping document, built by
 * MLModelEntityMappings.Identifier from the document's identifier and a name.
 */
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MLKit;

public class MLModelEntityMappingsIdentifier : IdentifierWithParent<MLModelEntityMappingsIdentifier, IMLModelEntityMappings, MLMappingDocument>
{
    public MLModelEntityMappingsIdentifier(Identifier<MLMappingDocument> parentId, string name) : base(parentId, name)
    {
    }

    protected override IEnumerable<IMLModelEntityMappings> GetObjectsInSameScope(MLMappingDocument parent)
    {
        throw new NotImplementedException();
    }
}
