/*
 * Holds one row for a simple parameter of a web service call, addressed by an element path. The
 * path, data type, optionality and nillability are fixed at construction, while the check state
 * and argument expression can be edited. Name uses the local name of the path's last step,
 * followed by any optional or nillable flags.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	internal class CallWebServiceSimpleParameterMappingItem
	{
		private bool isChecked;

		public MicroFlowExpression Argument { get; set; }

		public string Name
		{
			get
			{
				// Only the last step of the path is shown, so elements with the same local name
				// under different parents display alike.
				string text = this.path.LastStep.QualifiedElementName.Name;
				List<string> list = new List<string>();
				if (this.isOptional)
				{
					list.Add("optional");
				}
				if (this.nillable)
				{
					list.Add("nillable");
				}
				if (list.Count > 0)
				{
					text += $" ({list.CommaSeparated()})";
				}
				return text;
			}
		}

		public ElementPath Path => this.path;

		public DataType Type => this.type;

		public bool IsOptional => this.isOptional;

		public bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
			set
			{
				// A required parameter stays checked; the dialog explains why the uncheck had no
				// effect.
				if (!value && !isOptional)
				{
					Dialogs.Info("This parameter cannot be unchecked because it is required.");
				}
				else
				{
					this.isChecked = value;
				}
			}
		}

		private readonly ElementPath path;

		private readonly DataType type;

		private readonly bool isOptional;

		private readonly bool nillable;

		public CallWebServiceSimpleParameterMappingItem(bool isChecked, ElementPath path, DataType type, bool isOptional, bool nillable, MicroFlowExpression argument)
		{
			this.isChecked = isChecked;
			this.path = path;
			this.type = type;
			this.isOptional = isOptional;
			this.nillable = nillable;
			this.Argument = argument;
		}
	}
}
