/*
 * Builds the property form for an annotation, which holds a single caption field inside a "Common"
 * group box.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	internal class AnnotationForm : DocumentObjectForm<IAnnotation>
	{
		public AnnotationForm(IAnnotation annotation)
			: base(annotation)
		{
		}

		public override void CollectControls(global::Zenranix.Modeler.UIFramework.IGroup grp, global::Zenranix.Modeler.UIFramework.IUIFrameworkForm uiForm)
		{
			// The text box reads and writes Caption on the wrapped annotation directly, hides its
			// label and is marked as the form's default property.
			global::Zenranix.Modeler.UIFramework.GroupUtil.AddMultilineTextBox(global::Zenranix.Modeler.UIFramework.GroupUtil.AddGroupBox(grp, "Common"), "Caption", 5, null, false, true).Get(() => base.Element.Caption).Set(delegate(string v)
			{
				base.Element.Caption = v;
			}).ShowLabel(show: false)
				.MakeDefaultProperty();
		}
	}
}
