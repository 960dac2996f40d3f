/*
 * One-time conversion that sets ExposedAssociationName on every data association of each published
 * OData service. The name joins two halves. One half comes from the owning resource and the
 * association's exposed name. The other comes from the opposite side: it is taken from another
 * data association in the same service with the same AssociationId when one exists, and otherwise
 * from entity names.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class ConvertExposedAssociationName : OneTimeConversionBase
    {
        public override string Name => "ConvertExposedAssociationName";

        public override void Convert(IProject project)
        {
            foreach (var odata in project.GetDocuments<PublishedODataService>(false, true))
            {
                // Associations are gathered across all resources first, so the counterpart lookup
                // below can find the other end of an association in any resource.
                var allAssociations = odata.Resources.SelectMany(r => r.DataEntity.ChildMembers.OfType<DataAssociation>()).ToList();
                foreach (var resource in odata.Resources)
                {
                    foreach (var dataAssociation in resource.DataEntity.ChildMembers.OfType<DataAssociation>())
                    {
                        if (dataAssociation.Entity is null) continue;
                        if (dataAssociation.Association?.ChildEntity is null) continue;

                        var nameParentForChild = resource.ExposedName + "_" + dataAssociation.ExposedName;
                        var same = allAssociations.FirstOrDefault(other => other != dataAssociation && other.AssociationId == dataAssociation.AssociationId);
                        string nameChildForParent;
                        if (same is null)
                        {
                            // Without a counterpart, the opposite half joins the target entity
                            // name with the resource entity name, which is pluralized when
                            // Association.IsMany returns true for the target entity.
                            var plural = dataAssociation.Association.IsMany(dataAssociation.Entity) ? StringUtil.Plural(resource.Entity.Identifier.Name) : resource.Entity.Identifier.Name;
                            nameChildForParent = dataAssociation.Entity.Identifier.Name + "_" + plural;
                        }
                        else
                        {
                            nameChildForParent = EntityName(same) + "_" + same.ExposedName;
                        }
                        // The order depends on specialization. Take resource Customers exposing
                        // Orders, with counterpart resource Orders exposing Customer. The result
                        // is Customers_Orders_Orders_Customer when the target entity is a
                        // specialization of the child entity, and Orders_Customer_Customers_Orders
                        // otherwise.
                        dataAssociation.ExposedAssociationName = dataAssociation.Entity.IsSpecializationOf(dataAssociation.Association.ChildEntity) ?
                            nameParentForChild + "_" + nameChildForParent :
                            nameChildForParent + "_" + nameParentForChild;
                    }
                }
                FixIDs(odata);
            }
        }
        
        private static string EntityName(DataAssociation association)
        {
            if (association is null)  return null;
            // Returns the exposed name of the published resource that contains the counterpart
            // association.
            return association.FindContaining<PublishedODataResource>().ExposedName;
        }
    }
}
