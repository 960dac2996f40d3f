/*
 * Defines a "Set Return Type" dialog holding a single data type field, backed by a
 * DataTypeEditController built from the folder and the allowed kinds. SelectedDataType starts as
 * the initial type and is read and written by the field through the Get and Set binding, so it
 * holds the last value the field set. On OK the controller validates first; if that fails, the
 * reason is shown through IDialogs and false is returned without calling the base handler.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.DataTypes
{
    public class DataTypeForm : DefaultFormSpec
    {
        private readonly IDialogs dialogs;
        private readonly DataTypeEditController dataTypeEditController;

        public override string Title
        {
            get { return "Set Return Type"; }
        }

        public DataType SelectedDataType { get; private set; }

        public override int Width
        {
            get { return 400; }
        }

        public DataTypeForm(IDialogs dialogs, IFolder folderBase, DataType initialSelection, List<DataTypeKind> allowedTypes)
        {
            this.dialogs = dialogs;
            this.SelectedDataType = initialSelection;
            this.dataTypeEditController = new DataTypeEditController(folderBase, allowedTypes);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp
                .AddFormControl(
                    "Data type",
                    this.dataTypeEditController
                ).Get(() => this.SelectedDataType)
                .Set(val =>
                {
                    this.SelectedDataType = val;
                });
        }

        public override bool OnOKPressed()
        {
            var reason = string.Empty;
            
            if (!this.dataTypeEditController.IsValid(ref reason))
            {
                this.dialogs.Error(reason);
                return false;
            }

            return base.OnOKPressed();
        }
    }
}
