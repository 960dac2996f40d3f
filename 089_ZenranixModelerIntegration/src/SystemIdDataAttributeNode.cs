/*
 * A tree node for the System.ID key attribute in a data member tree. It has no children. It can be
 * checked only after its parent, and it always refuses to be unchecked, made nillable or given an
 * exposed item name. Each refusal adds a reason to the caller's message list, or to a local list
 * when none is passed.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
	public class SystemIdDataAttributeNode : DataMemberNode
	{
		private ISystemIdDataAttribute SystemIdDataAttribute { get; }

		public override IDataMember DataMember => SystemIdDataAttribute;

		public override string Name => "System.ID";

		public override string Type => SystemIdDataAttribute.DataType.ToString();

		/// <summary>
		/// The icon is resolved through the service locator on every access.
		/// </summary>
		public override System.Drawing.Image Image => DIContainer.ServiceLocator.Resolve<IIconManager>().GetLegacyIcon(typeof(Attr), IconSize.Size16x16);

		public SystemIdDataAttributeNode(DataMemberNode parent, ISystemIdDataAttribute systemIdDataAttribute) : base(parent, false)
		{
			SystemIdDataAttribute = systemIdDataAttribute;
		}

		public override bool CanCheck(IList<string> messages = null)
		{
			if (messages == null)
			{
				messages = new List<string>();
			}
			if (!Parent.IsChecked)
			{
				messages.Add($"Attribute '{Name}' cannot be checked, please check the parent entity first.");
				return false;
			}
			return base.CanCheck(messages);
		}

		/// <summary>
		/// Returns false in every case. If the base class already refuses, its messages are kept
		/// and the key message is not added.
		/// </summary>
		public override bool CanUncheck(IList<string> messages = null)
		{
			if (!base.CanUncheck(messages))
			{
				return false;
			}
			if (messages == null)
			{
				messages = new List<string>();
			}
			messages.Add($"Attribute '{Name}' cannot be unchecked because it is used as a key.");
			return false;
		}

		public override bool CanSetIsNillable(IList<string> messages = null)
		{
			if (messages == null)
			{
				messages = new List<string>();
			}
			messages.Add("Key attribute '" + Name + "' cannot be nillable.");
			return false;
		}

		public override bool CanSetExposedItemName(IList<string> messages = null)
		{
			if (messages == null)
			{
				messages = new List<string>();
			}
			messages.Add("The exposed item name of attributes cannot be set.");
			return false;
		}

		protected override IList<DataMemberNode> CreateChildren()
		{
			return new List<DataMemberNode>();
		}

		public override bool IsLeaf => true;
	}
}
