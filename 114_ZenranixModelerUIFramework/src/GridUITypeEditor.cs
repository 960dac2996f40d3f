/*
 * Edits a GridSpec<T> property by opening a modal dialog that holds a grid. EditValue looks up the
 * owning form spec and the grid spec from the descriptor context and wraps both in a nested form
 * spec. It then shows that form inside an undo transaction, using the Eto dialog or the Windows
 * Forms dialog depending on IsEtoSpec. The grid changes the listed objects directly, so the
 * property value passed in is handed back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.UIFramework
{
    class GridUITypeEditor<T> : UITypeEditor where T : class
    {
        /// <summary>
        /// The modal form with a grid.
        /// </summary>
        class EditGridFormObject : DefaultFormSpec
        {
            /// <summary>
            /// The form spec that owns the grid property; its OK handler must also accept before
            /// this dialog's OK succeeds.
            /// </summary>
            private readonly IFormSpec originalFormObject;
            private readonly GridSpec<T> gridSpec;

            public EditGridFormObject(IFormSpec originalFormObject, GridSpec<T> gridSpec)
            {
                this.originalFormObject = originalFormObject;
                this.gridSpec = gridSpec;
            }

            public override string Title
            {
                get { return "Edit " + StringUtil.TitleCase(this.gridSpec.Name); }
            }

            public override int Width
            {
                get { return 512; }
            }

            public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
            {
                // The Eto and Windows Forms AddGrid overloads differ only in the initializer
                // delegate type, and the cast selects the Eto overload.
                var gridConfig = this.gridSpec.IsEtoSpec
                    ? grp.AddGrid(
                        this.gridSpec.Name,
                        this.gridSpec.GetObjects,
                        (Action<IEtoGridConfig<T>>)this.gridSpec.InitEtoGrid,
                        400)
                    : grp.AddGrid(this.gridSpec.Name, this.gridSpec.GetObjects, this.gridSpec.InitGrid, 400);

                gridConfig.Resizable(gridSpec.IsResizable);
            }

            public override bool OnOKPressed()
            {
                // The owning form's OnOKPressed runs only if this dialog's own base check passes,
                // and OK succeeds only when both return true.
                return base.OnOKPressed() && this.originalFormObject.OnOKPressed();
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var formSpec = EditorUtil.GetFormSpec(context);
            // The cast throws InvalidCastException if the property spec behind this context is not
            // a GridSpec<T>.
            var gridSpec = (GridSpec<T>)EditorUtil.GetPropertySpec(context);
            var gridFormObject = new EditGridFormObject(formSpec, gridSpec);
			if (gridSpec.IsEtoSpec)
			{
				FormSpecUtil.ShowEtoDialogInTransaction(gridFormObject, EditorUtil.GetUndoManagerProvider(context), "edit " + gridSpec.Name);
			}
			else
			{
				FormSpecUtil.ShowDialogInTransaction(gridFormObject, EditorUtil.GetUndoManagerProvider(context), "edit " + gridSpec.Name);
			}
            // The edits happen through the grid, so the same value is returned whatever the dialog
            // result.
            return value;
        }
    }
}
