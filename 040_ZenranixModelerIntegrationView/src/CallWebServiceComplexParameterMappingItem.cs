/*
 * Represents one web-service parameter for mapping. Its name, header flag, primitive type,
 * optional and nillable flags are fixed at construction, while the argument expression, export
 * mapping and mapping variable name can be changed. The display properties build their text
 * differently for primitive and complex parameters, depending on whether the primitive type is
 * known. Required parameters cannot be unchecked.
 */
using System;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View {
    public class CallWebServiceComplexParameterMappingItem {
        private bool isChecked;
        private readonly XmlQualifiedName parameterName;
        private readonly bool isHeaderParameter;
        private readonly DataType primitiveType;
        private readonly bool isOptional;
        private readonly bool nillable;
        /// <summary>
        /// Only one of these is used for display: argument when the primitive type is known,
        /// otherwise mappingId and mappingVariableName.
        /// </summary>
        private MicroflowExpression argument;
        private ExportMappingIdentifier mappingId;
        private string mappingVariableName;

        public CallWebServiceComplexParameterMappingItem(
            bool isChecked,
            XmlQualifiedName parameterName,
            bool isHeaderParameter,
            DataType primitiveType,
            bool isOptional,
            bool nillable,
            MicroflowExpression argument,
            ExportMappingIdentifier mappingId,
            string mappingVariableName) {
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

        public bool IsChecked {
            get {
                return this.isChecked;
            }
            set {
                // For a required (non-optional) parameter, unchecking shows an info message and
                // leaves isChecked true; checking is always accepted.
                if (!value && !this.isOptional) {
                    Dialogs.Info("This parameter cannot be unchecked because it is required.");
                    return;
                }
                this.isChecked = value;
            }
        }

        /// <summary>
        /// The flags are appended in parentheses, optional before nillable. For example, a
        /// parameter "id" that is only optional gives "id (optional)", and with neither flag the
        /// bare name is returned.
        /// </summary>
        public string Name {
            get {
                string name = this.parameterName.Name;
                var bits = new List<string>();
                if (this.isOptional) {
                    bits.Add("optional");
                }
                if (this.nillable) {
                    bits.Add("nillable");
                }
                if (bits.Count > 0) {
                    name += String.Format(" ({0})", bits.CommaSeparated());
                }
                return name;
            }
        }

        public XmlQualifiedName ParameterName {
            get { return this.parameterName; }
        }

        public bool IsHeaderParameter {
            get { return this.isHeaderParameter; }
        }

        public DataType PrimitiveType {
            get {
                return this.primitiveType;
            }
        }

        /// <summary>
        /// An unknown primitive type marks the parameter as complex.
        /// </summary>
        public string GridType {
            get {
                if (this.primitiveType.IsKnown) {
                    return this.primitiveType.ToString();
                }
                return "Complex type";
            }
        }

        public bool IsOptional {
            get { return this.isOptional; }
        }

        public MicroflowExpression Argument {
            get { return this.argument; }
            set { this.argument = value; }
        }

        public ExportMappingIdentifier MappingId {
            get { return this.mappingId; }
            set { this.mappingId = value; }
        }

        public string MappingVariableName {
            get { return this.mappingVariableName; }
            set { this.mappingVariableName = value; }
        }

        /// <summary>
        /// For a known primitive type this shows the compacted argument expression, or an empty
        /// text when there is none. For a complex type it shows an empty text when there is no
        /// mapping, otherwise the mapping name. For example, mapping "Map" with variable "Order"
        /// gives "Map with parameter 'Order'".
        /// </summary>
        public string GridArgument {
            get {
                if (this.primitiveType.IsKnown) {
                    return this.argument != null ? this.argument.ToString().Compactify() : "";
                }
                if (this.mappingId == null) {
                    return String.Empty;
                }
                string name = this.mappingId.Name;
                if (this.mappingVariableName != "") {
                    name += String.Format(" with parameter '{0}'", this.mappingVariableName);
                }
                return name;
            }
        }
    }
}
