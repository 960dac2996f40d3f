/*
 * Maps collections of Guid IDs to their objects and collections of objects back to their IDs.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebEditors.Utility;

public interface IWebEditorObjectResolver
{
    IReadOnlyCollection<object> Resolve(IReadOnlyCollection<Guid> ids);

    IReadOnlyCollection<Guid> GetIDs(IEnumerable<object> objects);
}
