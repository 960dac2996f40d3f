/*
 * Builds the annotation's property form: one "Common" group with an unlabelled multiline box that
 * reads and writes the caption as the default property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DomainModels
{
internal class AnnotationForm : DocumentObjectForm<IAnnotation>
{
	public AnnotationForm(IAnnotation annotation) :
		base(annotation)
	{
	}

	public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
	{
		grp.AddGroupBox("Common").
			AddMultilineTextBox("Caption").
			Get(() => Element.Caption).
			Set(v => Element.Caption = v).
			ShowLabel(false).
			MakeDefaultProperty();
	}
}
}
