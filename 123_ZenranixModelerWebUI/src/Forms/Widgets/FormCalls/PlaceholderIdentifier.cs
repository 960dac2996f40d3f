/*
 * Identifier for a Placeholder scoped under its parent Layout. Same-scope lookup lists every
 * Placeholder storage object inside that layout. FromString parses stored text with a module and a
 * layout identifier as the parent chain.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
    [UINameAttribute("Placeholder")]
    public class PlaceholderIdentifier : IdentifierWithParent<PlaceholderIdentifier, Placeholder, Layout>
    {
        public PlaceholderIdentifier(Identifier<Layout> parentId, string name) : base(parentId, name)
        {
        }

        protected override IEnumerable<Placeholder> GetObjectsInSameScope(Layout parent)
        {
            // The layout is cast to IStorageObject so it can enumerate its nested placeholders.
            return ((IStorageObject)parent).GetAllStorageObjects<Placeholder>();
        }

        [FromStorageAttribute]
        public static PlaceholderIdentifier FromString(string text)
        {
            return Identifier.FromString<PlaceholderIdentifier>(text, new[] { typeof(ModuleIdentifier), typeof(LayoutIdentifier) });
        }
    }
}
