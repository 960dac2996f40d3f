/*
 * Holds one row of a parameter mapping grid. The parameter's schema facts (name, header flag,
 * primitive type, optional, nillable) are read-only, while its value is editable. A primitive
 * parameter takes an expression as its value. A complex one takes an export mapping plus an
 * optional variable name. The grid text is derived on demand: Name adds optional/nillable tags,
 * GridType falls back to "Complex type", and GridArgument shows the expression or the mapping. The
 * IsChecked setter refuses to uncheck a required parameter.
 */
using System.Collections.Generic;
using Zenranix.Common;
using static Zenranix.Modeler.Utility.StringUtil;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class WebServiceCallComplexParameterMappingItem
    {
        private bool isChecked;

        public WebServiceCallComplexParameterMappingItem(bool isChecked, string parameterName, bool isHeaderParameter, DataType primitiveType, bool isOptional, bool nillable, MicroflowExpression argument, ExportMappingIdentifier mappingId, string mappingVariableName)
        {
            this.isChecked = isChecked;
            ParameterName = parameterName;
            IsHeaderParameter = isHeaderParameter;
            PrimitiveType = primitiveType;
            IsOptional = isOptional;
            IsNillable = nillable;
            Argument = argument;
            MappingId = mappingId;
            MappingVariableName = mappingVariableName;
        }

        public bool IsChecked
        {
            get { return isChecked; }
            // Checking is always accepted; unchecking a required parameter only shows an info
            // message and leaves isChecked true.
            set
            {
                if (!value && !IsOptional)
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
                // Only the local part of the parameter name is shown, with tags appended. For
                // example, a parameter that is optional but not nillable reads "amount
                // (optional)".
                string name = XmlSchemaUtil.GetLocalName(ParameterName);

                List<string> tags = new List<string>();
                if (IsOptional)
                {
                    tags.Add("optional");
                }
                if (IsNillable)
                {
                    tags.Add("nillable");
                }

                if (tags.Count > 0)
                {
                    name += " (" + tags.CommaSeparated() + ")";
                }

                return name;
            }
        }

        public string ParameterName { get; }
        public bool IsHeaderParameter { get; }
        public DataType PrimitiveType { get; }

        public string GridType
        {
            // An unknown primitive type marks the parameter as complex, which is how GridArgument
            // below picks its branch.
            get { return PrimitiveType.IsKnown ? PrimitiveType.ToString() : "Complex type"; }
        }

        public bool IsOptional { get; }
        public bool IsNillable { get; }
        public MicroflowExpression Argument { get; set; }
        public ExportMappingIdentifier MappingId { get; set; }
        public string MappingVariableName { get; set; }

        public string GridArgument
        {
            get
            {
                if (PrimitiveType.IsKnown)
                {
                    // Primitive parameters show their expression compacted for the grid, or an
                    // empty string when no expression is set.
                    return Argument?.ToString().Compactify() ?? string.Empty;
                }

                // For complex parameters without a mapping the cell stays empty, even if a
                // variable name is stored.
                if (MappingId == null)
                {
                    return string.Empty;
                }

                string name = MappingId.Name;
                if (!string.IsNullOrEmpty(MappingVariableName))
                {
                    // For example, a mapping named Orders with variable list reads "Orders with
                    // parameter 'list'".
                    name += " with parameter '" + MappingVariableName + "'";
                }

                return name;
            }
        }
    }
}
