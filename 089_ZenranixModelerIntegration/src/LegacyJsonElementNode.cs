using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Tree node for JSON schema elements; it adds JSON array handling to the shared check rules.
    /// </summary>
    public class LegacyJsonElementNode : LegacyElementNode
    {
        public LegacyJsonElementNode(IElement element, bool isImport) : this(null, element, isImport) { }

        public LegacyJsonElementNode(LegacyElementNode parent, IElement element, bool isImport) : base(parent, element, isImport) { }

        private IJsonElement JsonElement => Element as IJsonElement;

        protected override bool CanCheckForImportInternal(IList<string> messages)
        {
            // when there is a schema error in the json string, display the message on the parent of the '@error' node
            if (Element.ElementType == ElementType.Wrapper && !string.IsNullOrEmpty(Element.ParentElement.ErrorMessage))
            {
                // The message is read from the parent, because the wrapper node itself carries no
                // schema error.
                messages.Add(Element.ParentElement.ErrorMessage);
                return false;
            }
            return true;
        }
        protected override IList<LegacyElementNode> CreateChildren()
        {
            // Non-JSON elements get no children.
            if (JsonElement == null)
                return new List<LegacyElementNode>();

            if (JsonElement.IsArray)
            {
                // When set as multiple, the template actually has an json object as the only child.  When we type it as
                // a list, we want to display that object as the only child, rather than all of the children of that object. 
                // 
                // This is an important difference when checking items in the UI, because the visible items in the tree need
                // to match the actual items in the ModelSDK document at all times.
                if (!Element.CachedChildren.Any())
                    return new List<LegacyElementNode>();

                // Only the first child of an array is shown, because it holds the template object
                // for the items.
                return new LegacyElementNode[] { new LegacyJsonElementNode(this, Element.CachedChildren[0] as IJsonElement, IsImport) };
            }

            return Element.CachedChildren.OfType<IJsonElement>()
                                         .Select(c => new LegacyJsonElementNode(this, c, IsImport))
                                         .ToList<LegacyElementNode>();
        }

        public override bool Compare(LegacyNodeViewModel other)
        {
            var otherElement = (other as LegacyJsonElementNode)?.Element;
            if (otherElement == null)
                return false;

            // Nodes match by full path text, so two trees built from one schema line up node by
            // node.
            return Element?.Path?.FullPath == otherElement.Path?.FullPath;
        }
    }
}
