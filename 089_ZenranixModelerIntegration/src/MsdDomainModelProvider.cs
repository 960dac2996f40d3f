/*
 * Abstract source of domain model data: entities, their attributes, associations and domain
 * models. By its annotations, every implementation must return non-null lists with no null items.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.DomainModels;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
  public abstract class MsdDomainModelProvider
  {
    [NotNull, ItemNotNull]
    public abstract IList<IEntity> GetEntities();

    [NotNull, ItemNotNull]
    public abstract IList<IAttr> GetAttributes(IEntity entity);

    [NotNull, ItemNotNull]
    public abstract IList<IAssociation> GetAssociations();

    [NotNull, ItemNotNull]
    public abstract IList<IDomainModel> GetDomainModels();

    /// <summary>
    /// Returns only the entities of the given domain model, unlike the parameterless overload.
    /// </summary>
    [NotNull, ItemNotNull]
    public abstract IList<IEntity> GetEntities(IDomainModel domainModel);
  }
}
