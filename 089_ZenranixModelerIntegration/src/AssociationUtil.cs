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

        /// <summary>
        /// The role name of one published side of an association: its exposed name, with "_2"
        /// added for the side built with isSecond when both sides share that name.
        /// </summary>
        public static string UniqueExposedName(DataAssociation thisSide, DataAssociation otherSide, bool isSecond)
        {
            if (thisSide == null)
            {
                return null;
            }
            if (otherSide == null || thisSide.ExposedName != otherSide.ExposedName || !isSecond)
            {
                return thisSide.ExposedName;
            }
            return thisSide.ExposedName + "_2";
        }
    }
}
