/*
 * Exposes a data member node's exposed name, exposed item name, optionality and nillability as
 * editable view properties that read and write straight through to the node, plus its read-only
 * summary and type.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
	public class DataMemberNodeView : CheckedNodeView<DataMemberNode, DataMemberNodeView>
	{
		[UsedImplicitly]
		public string ExposedName
		{
			get => Node.ExposedName;
			set => Node.ExposedName = value;
		}

		[UsedImplicitly]
		public string ExposedItemName
		{
			get => Node.ExposedItemName;
			set => Node.ExposedItemName = value;
		}

		[UsedImplicitly]
		public string Summary => Node.Summary;
		[UsedImplicitly]
		public string Type => Node.Type;

		[UsedImplicitly]
		public bool IsOptional
		{
			get => Node.IsOptional;
			set => Node.IsOptional = value;
		}

		[UsedImplicitly]
		public bool IsNillable
		{
			get => Node.IsNillable;
			set => Node.IsNillable = value;
		}
	}
}
