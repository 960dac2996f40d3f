/*
 * Form spec that shows one grid built from a GridSpec, 512 wide, with editing allowed or not as
 * fixed at construction; confirming it also confirms the form spec it was opened from.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Properties
{
	internal class GridEditorForm<T> : DefaultFormSpec where T : class
	{
		private readonly IFormSpec originalFormObject;
		private readonly GridSpec<T> gridSpec;

		public GridEditorForm(IFormSpec originalFormObject, GridSpec<T> gridSpec, bool canEdit)
		{
			this.originalFormObject = originalFormObject;
			this.gridSpec = gridSpec;
			this.CanEdit = canEdit;
		}

		public override string Title => Localizations.I18n("Edit {0}", StringUtil.TitleCase(this.gridSpec.Name.LocalizedValue));
		public override int Width => 512;
		protected override bool CanEdit { get; }
		
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGrid(gridSpec.Name, gridSpec.GetObjects, gridSpec.InitEtoGrid, 400).Resizable(gridSpec.IsResizable);
		}
		
		/// <summary>
		/// Short-circuit: the original form's OnOKPressed runs only if this form's base check
		/// passes.
		/// </summary>
		public override bool OnOKPressed() => base.OnOKPressed() && this.originalFormObject.OnOKPressed();
	}
}
