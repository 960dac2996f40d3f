/*
 * Defines a dialog titled "Parameter" whose one group box holds a data type editor. The editor
 * reads and writes the import mapping's ParameterDataType directly, with no separate commit step.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
    public class MappingParameterDialog : DefaultFormSpec
    {
        /// <summary>
        /// The editor offers only these four kinds.
        /// </summary>
        private static readonly IList<DataTypeKind> allowedParameterTypes = new List<DataTypeKind>
        {
            DataTypeKind.String,
            DataTypeKind.Integer,
            DataTypeKind.Object,
            DataTypeKind.Boolean
        };

        private readonly ImportMapping importMapping;

        public MappingParameterDialog(ImportMapping importMapping)
        {
            this.importMapping = importMapping;
        }

        public override string Title
        {
            get { return "Parameter"; }
        }

        public override void CollectControls(IGroup properties, IUIFrameworkForm uiForm)
        {
            // The editor is created with the mapping's folder base.
            properties.AddGroupBox("Parameter")
                .AddFormControl("Data type", new DataTypeEditController(importMapping.GetFolderBase(), allowedParameterTypes))
                .Get(() => importMapping.ParameterDataType)
                .Set(v => importMapping.ParameterDataType = v);
        }
    }
}
