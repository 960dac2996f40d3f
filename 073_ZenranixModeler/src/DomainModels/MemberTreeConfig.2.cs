using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility.Gui.GraphicalTree;

namespace Zenranix.Modeler.DomainModels
{
  public class MemberTreeConfig
  {
    /// <summary>
    /// Indicates whether the entities can be dragged for retrieving or not. In some cases, it only makes sense when the attributes are also included (e.g: validation rule)
    /// </summary>
    public bool AllowDraggingEntities { get; set; }
    /// <summary>
    /// When set, presumably limits the tree to this entity; the shown code sets no default.
    /// </summary>
    public IEntity ExpectedEntity { get; set; }
    /// <summary>
    /// Indicates whether the attributes should be in the tree. By default, it is set to False, but it can be turned on by setting it to True
    /// </summary>
    public bool IncludeAttributes { get; set; }
    /// <summary>
    /// By default, all the attributes are included in the tree, unless something is passed here to limit that, e.g: IStringAttribute.
    /// </summary>
    public IEnumerable<Type> AllowedAttributeTypes { get; set; }
    /// <summary>
    /// Defines which associations must be included.
    /// </summary>
    public AllowedAssociationType AllowedAssociationTypes { get; set; }
    /// <summary>
    /// Indicates whether the User can create an arbitrary association between any 2 entities.
    /// </summary>
    public Boolean AllowArbitraryAssociations { get; set; }
    /// <summary>
    /// Indicates whether the User is allowed to navigate using the associations backwards
    /// </summary>
    public bool RequireReversedAssociations { get; set; }
    /// <summary>
    /// Allows the same paths to be repeated in the multiple subtrees, e.g: the same association can be selected for creating the member tree and also to order the retrieves the items by it.
    /// </summary>
    public MemberTreeConfig AssociatedConfig { get; set; }
  }
}
