/*
 * Holds one simple parameter of a web service call for a mapping view: its element path, data
 * type, optional and nillable flags, checked state and argument expression. Only optional
 * parameters can be unchecked, and the display name is built from the path's last step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class CallWebServiceSimpleParameterMappingItem
	{
		public CallWebServiceSimpleParameterMappingItem(bool isChecked, IElementPath path, DataType type, bool isOptional, bool nillable,
			MicroflowExpression argument)
		{
			this.isChecked = isChecked;
			this.path = path;
			this.type = type;
			this.isOptional = isOptional;
			this.nillable = nillable;
			this.Argument = argument;
		}

		public bool IsChecked
		{
			get { return isChecked; }
			set 
			{
				// Unchecking a required parameter shows a notice and keeps the old value, while
				// checking is always accepted. The constructor writes the field directly, so this
				// rule covers only later changes.
				if (!value && !isOptional)
				{
					Utility.Dialogs.Info(@"This parameter cannot be unchecked because it is required.");
					return;
				}

				isChecked = value;
			}
		}

		public string Name
		{
			get
			{
				var nameBuilder = new StringBuilder();
				nameBuilder.Append(path.LastStep.QualifiedElementName.Name);
				var modifiers = new List<string>();
				if (this.isOptional)
					modifiers.Add("optional");
				if (this.nillable)
					modifiers.Add("nillable");
				// Modifiers appear in parentheses only when present, so a required, non-nillable
				// parameter shows just its element name.
				if (modifiers.Count > 0)
					nameBuilder.AppendFormat(" ({0})", EnumerableUtil.CommaSeparated(modifiers));
				return nameBuilder.ToString();
			}
		}

		public IElementPath Path { get { return path; } }
		
		public DataType Type { get { return type; } }

		public bool IsOptional { get { return isOptional; } }

		public MicroflowExpression Argument { get; set; }
		private bool isChecked;
		private readonly IElementPath path;
		private readonly DataType type;
		private readonly bool isOptional;
		private readonly bool nillable;
	}
}
