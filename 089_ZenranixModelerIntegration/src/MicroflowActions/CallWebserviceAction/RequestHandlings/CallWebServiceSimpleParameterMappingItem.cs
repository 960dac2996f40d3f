/*
 * Holds one row describing a primitive element of a web service request, identified by its element
 * path. Each row carries the element's data type, its optional and nillable flags, and the
 * microflow expression that supplies its value. It follows the same required-parameter rule and
 * flag-suffixed naming as the complex mapping item.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings
{
    internal class CallWebServiceSimpleParameterMappingItem
    {
        private bool isChecked;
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
            Argument = argument;
        }

        public bool IsChecked
        {
            get { return isChecked; }
            // Unchecking a required element is refused with an info dialog and the flag stays set;
            // optional elements can be toggled.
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
        /// The display name is the local name of the path's last step only. Two elements with the
        /// same local name under different parents therefore show the same name; the optional and
        /// nillable flags are added in parentheses.
        /// </summary>
        public string Name
        {
            get
            {
                string name = path.LastStep.QualifiedElementName.Name;

                var options = new List<string>();
                if (isOptional)
                    options.Add("optional");
                if (nillable)
                    options.Add("nillable");
                if (options.Any())
                    name += string.Format(" ({0})", options.CommaSeparated());

                return name;
            }
        }

        public ElementPath Path
        {
            get { return path; }
        }

        public DataType Type
        {
            get { return type; }
        }

        public bool IsOptional
        {
            get { return isOptional; }
        }

        public MicroFlowExpression Argument { get; set; }
    }
}
