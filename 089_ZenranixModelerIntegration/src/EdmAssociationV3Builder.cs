/*
 * Turns one association set into a CSDL Association element with two End children, the parent end
 * first and then the child end.
 */
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class EdmAssociationV3Builder
    {
        private readonly string namespaceName;

        public EdmAssociationV3Builder(string namespaceName)
        {
            this.namespaceName = namespaceName;
        }

        public XElement Build(ODataAssociationSet associationSet)
        {
            var result = new XElement(Namespaces.edm + "Association", new XAttribute("Name", associationSet.Name));
            result.Add(CreateEnd(associationSet.ParentEnd));
            result.Add(CreateEnd(associationSet.ChildEnd));
            return result;
        }

        /// <summary>
        /// Type is the namespace name and the entity name joined by a dot: namespace "N" with
        /// entity "Order" gives "N.Order". Multiplicity is the caption text of the enum value.
        /// </summary>
        private object CreateEnd(ODataAssociationEnd end)
        {
            return new XElement(Namespaces.edm + "End",
                new XAttribute("Type", namespaceName + "." + end.EntityName),
                new XAttribute("Multiplicity", EnumUtil.GetCaption(end.Multiplicity)),
                new XAttribute("Role", end.Role));
        }
    }
}
