/*
 * Creates a DataAssociation with its nillable flag set, then assigns its exposed association name
 * again from AssociationId.Name. Because that name is read after construction, associationId must
 * not be null.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
  public static class DataAssociationFactory
  {
    public static DataAssociation Create(IDataEntityBase container, AssociationIdentifier associationId, EntityIdentifier otherEntityId, bool isNillable)
    {
      var dataAssociation = new DataAssociation(container, associationId, otherEntityId)
      {
        IsNillable = isNillable
      };

      dataAssociation.ExposedAssociationName = CreateExposedAssociationName(dataAssociation);

      return dataAssociation;
    }

    private static string CreateExposedAssociationName(DataAssociation dataAssociation)
    {
      return dataAssociation.AssociationId.Name;
    }
  }
}
