using System;
using Zenranix.Modeler.DomainModels;


namespace Zenranix.Modeler.Integration
{
    public static class AssociationUtil
    {
        /// <summary>
        /// When seen from the parent side, only many-to-many yields many. From the child side, a
        /// non-default owner also yields many.
        /// </summary>
        public static bool IsMany(this IAssociation association, IEntity fromSide)
        {
            if (fromSide.IsSpecializationOf(association.Parent))
            {
                return association.Type == AssociationType.ReferenceSet;
            }

            return association.Type == AssociationType.ReferenceSet || association.Owner != AssociationOwner.Default;
        }
    }
}
