/*
 * Builds the EDM XML Association element for one OData association set. It emits the parent End
 * and then the child End. Each End's Type is the entity name qualified with the constructor's
 * namespace; for example, "Sales" and "Order" give "Sales.Order". Multiplicity is written as the
 * enum value's caption.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Xml.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    public class EdmAssociationBuilder
    {
        private readonly string namespaceName;

        public EdmAssociationBuilder(string namespaceName)
        {
            this.namespaceName = namespaceName;
        }

        public XElement Build(ODataAssociationSet associationSet)
        {
            XElement element = new XElement(Namespaces.edm + "Association", new XAttribute("Name", associationSet.Name));
            element.Add(this.CreateEnd(associationSet.ParentEnd));
            element.Add(this.CreateEnd(associationSet.ChildEnd));
            return element;
        }

        private object CreateEnd(ODataAssociationEnd end)
        {
            return new XElement(
                Namespaces.edm + "End",
                new XAttribute("Type", $"{namespaceName}.{end.EntityName}"),
                new XAttribute("Multiplicity", EnumUtil.GetCaption(end.Multiplicity)),
                new XAttribute("Role", end.Role));
        }
    }
}
