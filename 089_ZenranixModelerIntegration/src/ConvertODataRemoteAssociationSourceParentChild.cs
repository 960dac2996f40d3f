/*
 * One-time conversion that corrects the stored direction of associations backed by an
 * ODataRemoteAssociationSource. Each source is compared with the schema associations of the parent
 * entity's consumed OData service. The fix applies when no schema association matches the stored
 * parent, child and navigation properties, but one matches with them reversed. In that case both
 * the model association's sides and the source's navigation property names are swapped. Sources
 * are skipped when the parent's service has no associations or the child entity is not backed by
 * an OData remote entity source.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using IAssociation = Zenranix.Modeler.Integration.DataContract.Schema.IAssociation;
using Association = Zenranix.Modeler.DomainModels.Association;
using Entity = Zenranix.Modeler.DomainModels.Entity;

namespace Zenranix.Modeler.Integration
{
    public class ConvertODataRemoteAssociationSourceParentChild : OneTimeConversionBase
    {
        public override string Name => "ConvertODataRemoteAssociationSourceParentChild";

        public override void Convert(IProject project)
        {
            foreach (var source in project.GetAllStorageObjects<ODataRemoteAssociationSource>())
            {
                var parentSource = source.Container.Parent.Source as ODataRemoteEntitySource;
                if (source.Container.ChildEntity?.Source is ODataRemoteEntitySource childSource)
                {
                    var associations = parentSource?.ConsumedODataService?.Schema.Associations;
                    if (associations != null)
                    {
                        IAssociation isCorrectDirectinon = associations.FirstOrDefault(association =>
                            association.Child.Name == childSource.GetRemoteName() &&
                            association.Parent.Name == parentSource.GetRemoteName() &&
                            association.ChildNavigationProperty == source.RemoteChildNavigationProperty &&
                            association.ParentNavigationProperty == source.RemoteParentNavigationProperty);
                        IAssociation isReverseDirectinon = associations.FirstOrDefault(association =>
                            association.Child.Name == parentSource.GetRemoteName() &&
                            association.Parent.Name == childSource.GetRemoteName() &&
                            association.ChildNavigationProperty == source.RemoteParentNavigationProperty &&
                            association.ParentNavigationProperty == source.RemoteChildNavigationProperty);
                        // Swapping happens only in the reverse-only case; if both directions
                        // match, or neither does, the association stays as stored.
                        if (isCorrectDirectinon == null && isReverseDirectinon != null)
                        {
                            switch (source.Container)
                            {
                                case Association association:
                                {
                                    var entity = association.Parent;
                                    association.Parent = association.Child;
                                    association.Child = entity;
                                    break;
                                }
                                case CrossAssociation crossAssociation:
                                {
                                    // For a cross association, the former parent's identifier
                                    // becomes ChildId and the former child becomes Parent. If the
                                    // child entity is not a local Entity, continue moves on to the
                                    // next source and skips the navigation property swap.
                                    if (!(crossAssociation.ChildEntity is Entity entity)) continue;
                                    crossAssociation.ChildId = crossAssociation.Parent.Identifier;
                                    crossAssociation.Parent = entity;
                                    break;
                                }
                                // Other container types are skipped the same way, before any
                                // navigation property changes.
                                default:
                                    continue;
                            }
                            // Navigation property names are exchanged to line up with the swapped
                            // sides; for example, parent nav Orders and child nav Customer become
                            // parent nav Customer and child nav Orders.
                            var name = source.RemoteParentNavigationProperty;
                            source.RemoteParentNavigationProperty = source.RemoteChildNavigationProperty;
                            source.RemoteChildNavigationProperty = name;
                        }
                    }
                }
            }
        }
    }
}
