/*
 * Describes a form with a single unlabeled XPath text editor 200 high. The caller's getter and
 * setter connect it to the stored constraint. The editor shows the constraint's string form, or an
 * empty string when the getter returns null. Text written back is parsed with
 * XPathConstraint.FromString and handed to the setter.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.XPathConstraints
{
	public class XPathConstraintForm : DefaultFormSpec
	{
		private readonly IXPathConstraintContext context;
		private readonly Func<XPathConstraint> getter;
		private readonly Action<XPathConstraint> setter;

		public XPathConstraintForm(string formTitle, IXPathConstraintContext context, Func<XPathConstraint> getter, Action<XPathConstraint> setter)
		{
			this.context = context;
			this.getter = getter;
			this.setter = setter;
			Title = formTitle;
		}

		public override string Title { get; }

		public override string HelpPageName => "xpath-constraints";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddFormControl($"Constraint", new TextEditorController(new XPathConstraintLanguage(context), false).SetHeight(200))
				.Get(() => getter()?.ToString() ?? "")
				.Set(s => setter(XPathConstraint.FromString(s)))
				.ShowLabel(false);
		}
	}
}
