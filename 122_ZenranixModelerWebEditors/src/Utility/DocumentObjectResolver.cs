/*
 * Maps object IDs sent by a web editor to the document's storage objects and back. Two virtual
 * hooks let a subclass substitute other objects for the document objects and convert them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Utility;

public class DocumentObjectResolver : IWebEditorObjectResolver
{
    private IDocument db;
    
    public DocumentObjectResolver(IDocument root)
    {
        this.db = root;
    }
    
    /// <summary>
    /// Empty input returns at once without touching the document. A single ID uses one scan that
    /// stops at the first match. Several IDs build an ID-keyed dictionary once, which requires IDs
    /// to be unique, since ToDictionary throws on a duplicate key. Results follow the order of ids.
    /// </summary>
    public IReadOnlyCollection<object> Resolve(IReadOnlyCollection<Guid> ids)
    {
        if (ids.Count == 0)
        {
            return [];
        }

        IEnumerable<IDocumentObject> allObjects = db.GetAllStorageObjects<IDocumentObject>();
        if (ids.Count == 1)
        {
            var obj = allObjects.FirstOrDefault(o => o.ID == ids.First());
            if (obj is null)
            {
                return [];
            }

            var transformed = Transform(obj);
            return transformed is null
                ? []
                : [transformed];
        }

        var byIdMap = allObjects.ToDictionary(obj => obj.ID);

        var result = new List<object>();
        result.AddRange(ids.SelectNotNull(id => byIdMap.GetOrDefault(id)).SelectNotNull(Transform));

        return result.AsReadOnly();
    }

    public IReadOnlyCollection<Guid> GetIDs(IEnumerable<object> objects)
    {
        var result = new List<Guid>();
        // Objects that Detransform cannot map back become null and are dropped by OfType, so the
        // result can be shorter than the input.
        result.AddRange(objects.Select(Detransform).OfType<IDocumentObject>().Select(obj => obj.ID));
        return result.AsReadOnly();
    }

    protected virtual object Transform(IDocumentObject obj) => obj;
    protected virtual IDocumentObject? Detransform(object obj) => obj as IDocumentObject;
}
