using System;
using Zenranix.Modeler.Core.View.XPathConstraints;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	/// <summary>
	/// Controls the properties forms of page elements share.
	/// </summary>
	public static class CommonFormHelper
	{
		/// <summary>
		/// The XPath constraint of a data source or selector: its text, with a button that edits it
		/// in the XPath constraint editor (in the context the provider gives), as one undo step.
		/// </summary>
		public static void CollectXPathConstraintControlsHelper(IGroup grp, IXPathConstraintContextProvider provider, Func<XPathConstraint> getter, Action<XPathConstraint> setter)
		{
			XPathConstraintControlProvider.AddXPathConstraintControl(grp, provider.GetXPathConstraintContext(), getter, setter, provider);
		}
	}
}
