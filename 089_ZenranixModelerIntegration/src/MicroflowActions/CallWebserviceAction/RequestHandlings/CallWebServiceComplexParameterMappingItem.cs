/*
 * Holds one row describing a web service call parameter and how its value is supplied. A primitive
 * parameter gets a microflow expression. A complex parameter gets a domain-to-XML mapping
 * identifier, with an optional variable name passed to that mapping. Display properties such as
 * Name, GridType and GridArgument derive their text from these fields. Whether the expression or
 * the mapping fields count is decided only by whether primitiveType is known.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Xml;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings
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

        public bool IsChecked
        {
            get { return isChecked; }
            // Refuses to uncheck a required parameter, showing an info dialog and leaving
            // isChecked unchanged. Checking is always accepted, and optional parameters can be
            // toggled freely.
            set
            {
                if (!value && !isOptional)
                {
                    Dialogs.Info("This parameter cannot be unchecked because it is required.");
                    return;
                }
                isChecked = value;
            }
        }

        /// <summary>
        /// Uses only the local name, without namespace. The flags are appended in parentheses via
        /// CommaSeparated, so an optional, nillable "amount" shows as amount followed by both
        /// flags; a parameter with neither flag shows just its name.
        /// </summary>
        public string Name
        {
            get
            {
                string name = parameterName.Name;

                var options = new List<string>();
                if (isOptional)
                    options.Add("optional");
                if (nillable)
                    options.Add("nillable");
                if (options.Count > 0)
                    name += string.Format(" ({0})", options.CommaSeparated());

                return name;
            }
        }

        public XmlQualifiedName ParameterName
        {
            get { return parameterName; }
        }

        public bool IsHeaderParameter
        {
            get { return isHeaderParameter; }
        }

        public DataType PrimitiveType
        {
            get { return primitiveType; }
        }

        /// <summary>
        /// An unknown primitive type is what marks the parameter as complex, so it is labelled
        /// "Complex type".
        /// </summary>
        public string GridType
        {
            get { return primitiveType.IsKnown ? primitiveType.ToString() : "Complex type"; }
        }

        public bool IsOptional
        {
            get { return isOptional; }
        }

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

        /// <summary>
        /// For a primitive parameter, this shows the compacted expression text, or empty text when
        /// no expression is set. For a complex parameter, it shows the mapping name plus the
        /// variable when one is given: mapping "M" with variable "Order" gives "M with parameter
        /// 'Order'". With no mapping it shows empty text, even if a variable name is stored.
        /// </summary>
        public string GridArgument
        {
            get
            {
                if (primitiveType.IsKnown)
                {
                    if (argument == null)
                        return "";
                    return argument.ToString().Compactify();
                }
                if (Equals(mappingId, null))
                    return string.Empty;

                string gridArg = mappingId.Name;
                if (mappingVariableName != "")
                    gridArg += string.Format(" with parameter '{0}'", mappingVariableName);
                return gridArg;
            }
        }
    }
}
