/*
 * Supplies a plain text editor for XPath constraints and is registered as a service.
 * CollectControls first lets the optional callbacks add a hint box and append buttons to the
 * group. It then adds an unlabeled, resizable "Constraint" text editor driven by an
 * XPathConstraintLanguage for the given context. The editor shows the getter's constraint as text,
 * or an empty string when it is null.
 */
using System;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints
{
    [Service]
    public class XPathTextEditorProvider : IXPathEditorProvider
    {
        /// <summary>
        /// The provider is always enabled, has weight 1, and handles constraints at full expression
        /// complexity.
        /// </summary>
        public bool Enabled => true;

        public int Weight => 1;

        public XPathComplexity Complexity => XPathComplexity.XPathExpression;

        public void CollectControls(IGroup group,
            IXPathConstraintContext context,
            Func<XPathConstraint> getter,
            Action<XPathConstraint> setter,
            bool isEditable = true,
            Action<XPathComplexity> complexitySetter = null,
            Action<IGroup, IXPathConstraintContext> collectHintBoxForTextBasedEditor = null,
            Action<IGroup> collectAppendButtonsForTextBasedEditor = null)
        {
            // Add hint
            collectHintBoxForTextBasedEditor?.Invoke(group, context);

            // Add related element buttons
            collectAppendButtonsForTextBasedEditor?.Invoke(group);

            // Each edit is parsed with XPathConstraint.FromString. Because that call can return
            // null, the setter may receive null for text that does not parse.
            group.AddFormControl((LocalizableString)"Constraint", new TextEditorController(new XPathConstraintLanguage(context), false).SetHeight(475))
                     .Get(() => (getter()?.ToString() ?? ""))
                     .Set(s => { setter(XPathConstraint.FromString(s)); })
                     .ShowLabel(false)
                     .Resizable(true)
                     .Editable(isEditable);
        }
    }
}
