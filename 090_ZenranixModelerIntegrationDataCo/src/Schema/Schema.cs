/*
 * Root container for parsed entities, associations, actions and enumerations. Each collection can
 * be edited through the class and is read-only through ISchema, and both views share one list.
 * Enumerations can be added only inside this assembly. Query-segment support and documentation are
 * set once during initialization, and SupportsQuerySegment stays null if never set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class Schema : ISchema
{
    private readonly Collection<IEntity> entities = [];
    private readonly Collection<IAssociation> associations = [];
    private readonly Collection<IAction> actions = [];
    private readonly Collection<IEnumeration> enumerations = [];

    public ICollection<IEntity> Entities => entities;

    IReadOnlyCollection<IEntity> ISchema.Entities => entities;

    public ICollection<IAssociation> Associations => associations;

    IReadOnlyCollection<IAssociation> ISchema.Associations => associations;

    public ICollection<IAction> Actions => actions;

    IReadOnlyCollection<IAction> ISchema.Actions => actions;

    internal ICollection<IEnumeration> Enumerations => enumerations;

    IReadOnlyCollection<IEnumeration> ISchema.Enumerations => enumerations;

    public bool? SupportsQuerySegment { get; init; }
    public ElementDocumentation Documentation { get; init; }
}
