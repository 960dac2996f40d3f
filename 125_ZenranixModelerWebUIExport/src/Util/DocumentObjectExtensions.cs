/*
 * Gives every enclosing container of a document object, starting from its direct container and
 * moving outward, stopping before the first null container.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    internal static class DocumentObjectExtensions
    {
        public static IEnumerable<IDocumentObject> GetAllContainers(this IDocumentObject obj)
        {
            return EnumerableUtil.Repeat(obj.GetUntypedContainer(), o => o.GetUntypedContainer())
                .TakeWhile(o => o != null);
        }
    }
}
