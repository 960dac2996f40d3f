/*
 * Holds one row of a web service call's parameter grid. The parameter either gets a primitive
 * value from an expression or, for a complex type, is produced by an export mapping with an
 * optional variable. The parameter's qualified name, header flag, type, optionality and
 * nillability are fixed at construction. The check state, argument, mapping and variable name can
 * be edited. The display strings Name, GridType and GridArgument are rebuilt from these fields on
 * every read, so they never go stale after an edit.
 */
using System.Collections.Generic;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	internal class CallWebServiceComplexParameterMappingItem
	{
		private bool isChecked;

		private readonly XmlQualifiedName parameterName;

		private readonly bool isHeaderParameter;

		private readonly DataType primitiveType;

		private readonly bool isOptional;

		private readonly bool nillable;

		private MicroFlowExpression argument;

		private ExportMappingIdentifier mappingId;

		private string mappingVariableName;

		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				// Required parameters cannot be unchecked: the assignment is skipped and an info
				// dialog is shown instead, so the field keeps its previous value.
				if (!value && !isOptional)
				{
					Dialogs.Info("This parameter cannot be unchecked because it is required.");
				}
				else
				{
					isChecked = value;
				}
			}
		}

		public string Name
		{
			get
			{
				string text = parameterName.Name;
				List<string> list = new List<string>();
				// The flags are appended in a fixed order, optional first, so an optional and
				// nillable parameter reads as its name followed by both flags in parentheses; with
				// neither flag the bare name is returned.
				if (isOptional)
				{
					list.Add("optional");
				}
				if (nillable)
				{
					list.Add("nillable");
				}
				if (list.Count > 0)
				{
					text += string.Format(" ({0})", list.CommaSeparated());
				}
				return text;
			}
		}

		public XmlQualifiedName ParameterName => parameterName;

		public bool IsHeaderParameter => isHeaderParameter;

		public DataType PrimitiveType => primitiveType;

		public string GridType
		{
			get
			{
				// Only a known primitive type has a printable type name; anything else is shown as
				// a complex type.
				if (!primitiveType.IsKnown)
				{
					return "Complex type";
				}
				return primitiveType.ToString();
			}
		}

		public bool IsOptional => isOptional;

		public MicroFlowExpression Argument
		{
			get
			{
				return argument;
			}
			set
			{
				argument = value;
			}
		}

		public ExportMappingIdentifier MappingId
		{
			get
			{
				return mappingId;
			}
			set
			{
				mappingId = value;
			}
		}

		public string MappingVariableName
		{
			get
			{
				return mappingVariableName;
			}
			set
			{
				mappingVariableName = value;
			}
		}

		public string GridArgument
		{
			get
			{
				// A known primitive type means the row shows its expression, compacted for the
				// grid; otherwise the row is complex and shows its mapping instead.
				if (primitiveType.IsKnown)
				{
					if (argument != null)
					{
						return argument.ToString().Compactify();
					}
					return "";
				}
				if (this.mappingId == null)
				{
					return string.Empty;
				}
				string text = this.mappingId.Name;
				// The variable suffix is added only for a non-empty name; for example, mapping M
				// with variable order reads "M with parameter 'order'".
				if (this.mappingVariableName != "")
				{
					text += $" with parameter '{this.mappingVariableName}'";
				}
				return text;
			}
		}

		public CallWebServiceComplexParameterMappingItem(bool isChecked, XmlQualifiedName parameterName, bool isHeaderParameter, DataType primitiveType, bool isOptional, bool nillable, MicroFlowExpression argument, ExportMappingIdentifier mappingId, string mappingVariableName)
		{
			this.isChecked = isChecked;
			this.parameterName = parameterName;
			this.isHeaderParameter = isHeaderParameter;
			this.primitiveType = primitiveType;
			this.isOptional = isOptional;
			this.nillable = nillable;
			this.argument = argument;
			this.mappingId = mappingId;
			this.mappingVariableName = mappingVariableName;
		}
	}
}
