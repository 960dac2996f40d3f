/*
 * Builds the annotation's property grid: a "Common" group holding one caption text box that reads
 * and writes Caption directly and is marked as the default property.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Microflows
{
	internal class AnnotationPropertyGridSpec : EmptyPropertyGridSpec<Annotation>
	{
		public AnnotationPropertyGridSpec(Annotation element) : base(element)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			(GroupUtil.AddTextBox(GroupUtil.AddGroupBox(grp, "Common"), "Caption", null, true)
				.Get(() => base.Element.Caption)
				.Set((string v) => { base.Element.Caption = v; })
				.SetEditorType(typeof(StringEditor))).MakeDefaultProperty();
		}
	}
}
