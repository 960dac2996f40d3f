/*
 * Tree node for a published association. It shows the association identifier as its name, forwards
 * exposed-name reads to the data member and lets writes through only when they are allowed. It can
 * also rename its item to avoid clashes with sibling nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
  public class DataAssociationNode : DataEntityNode
  {
    public DataAssociationNode(IDataAssociation element, DataMemberNode parent, DataMemberNodeFactory factory)
      : base(element, parent, factory)
    {
      this.DataAssociation = element;
    }

    private IDataAssociation DataAssociation { get; }

    public override string Name => this.DataAssociation.AssociationId.ToString();

    public override string ExposedName
    {
      get
      {
        return this.DataMember.GetExposedName();
      }

      set
      {
        // A write that is not allowed is dropped silently; the caller gets no error.
        if(CanSetExposedName.Failed)
        {
          return;
        }
        this.DataMember.ExposedName = value;
      }
    }

    /// <summary>
    /// Acts only in optimized XML mode. It replaces ExposedItemName with a variant that does not
    /// match, ignoring case, any of the other nodes' top-level names.
    /// </summary>
    public void MakeTopLevelNameUnique(IEnumerable<DataMemberNode> otherNodes)
    {
      if (OptimizedXml)
      {
        var otherNames = otherNodes.Select(node => node.TopLevelName);
        DataEntity.ExposedItemName = StringUtil.GetUniqueNameIgnoreCase(ExposedItemName, otherNames);
      }
    }
  }
}
