/*
 * Creates an exposed association inside a container by handing the work to the ExposedAssociation
 * constructor. Warning 612, which flags use of an obsolete member, is suppressed around the class.
 */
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
    public static class ExposedAssociationFactory
    {
        public static ExposedAssociation Create(ExposedEntityBase container, IAssociation association)
        {
            // The constructor taking the association sets these defaults (and the names and path).
            var exposedAssociation = new ExposedAssociation(container, association);
            return exposedAssociation;
        }
    }
#pragma warning restore 612
}
