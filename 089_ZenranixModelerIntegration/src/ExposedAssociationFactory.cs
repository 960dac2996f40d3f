using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Storage;
using MoreLinq;

namespace Zenranix.Modeler.Integration
{
#pragma warning disable 612
    /// <summary>
    /// Builds an exposed association with defaults: optional, nillable, and an object element.
    /// </summary>
    public static class ExposedAssociationFactory
    {
        public static ExposedAssociation Create(ExposedEntityBase container, IAssociation association)
        {
            var exposedAssociation = new ExposedAssociation(container)
            {
                ElementType = ElementType.Object,
                MinOccurs   = 0,
                MaxOccurs   = AssociationUtil.IsMany(association, container.Entity) ? -1 : 1,
                Nillable    = true,
                Association = association,
            };
            return exposedAssociation;
        }
    }
#pragma warning restore 612
}
