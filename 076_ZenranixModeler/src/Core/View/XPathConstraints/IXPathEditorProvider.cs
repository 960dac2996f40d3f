/*
 * A pluggable XPath constraint editor with an enabled flag, a weight and a complexity of builder
 * or expression. CollectControls fills a group and reads and writes the constraint through
 * delegates, and its last three callbacks may be null.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.XPathConstraints
{
	[RegisterAll]
	public interface IXPathEditorProvider
	{
		bool Enabled { get; }
		int Weight { get; }
		XPathComplexity Complexity { get; }
		void CollectControls(IGroup group, IXPathConstraintContext context, Func<XPathConstraint> getter, Action<XPathConstraint> setter, bool isEditable, [CanBeNull] Action<XPathComplexity> complexitySetter, [CanBeNull] Action<IGroup, IXPathConstraintContext> collectHintBox, [CanBeNull] Action<IGroup> collectAppendButtons);
	}

	public enum XPathComplexity
	{
		Builder,
		XPathExpression
	}
}
