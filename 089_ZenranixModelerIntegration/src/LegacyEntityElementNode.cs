/*
 * Root tree node for an entity element. It has no parent and builds its child nodes from the
 * entity element's cached children.
 */
namespace Zenranix.Modeler.Integration
{
    public class LegacyEntityElementNode : LegacyDomainModelElementNode
    {
        private readonly EntityElement entityElement;

        /// <summary>
        /// Only this constructor sets entityElement, which ChildElements reads.
        /// </summary>
        public LegacyEntityElementNode(EntityElement element, bool isImport) : this(null, element, isImport)
        {
            this.entityElement = element;
        }

        private LegacyEntityElementNode(LegacyElementNode? parent, IElement element, bool isImport) : base(parent, element, isImport) { }
        
        protected override IList<LegacyElementNode> CreateChildren()
        {
            return LegacyDomainModelElementNodeFactory.CreateChildren(this);
        }

        public override IList<IElement> ChildElements => entityElement.CachedChildren;
    }
}
