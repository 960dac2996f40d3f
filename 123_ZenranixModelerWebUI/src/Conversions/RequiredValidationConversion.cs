/*
 * Turns the old required flag on attribute widgets and reference selectors into a validation
 * expression and message. Each object gets its expression, copies its old required message and
 * then has FixIDs run on it.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;

namespace Zenranix.Modeler.WebUI.Conversions {
    internal class RequiredValidationConversion : OneTimeConversionBase {
        public override string Name => "RequiredValidationConversion";

        public override void Convert(IProject project) {
            project.GetAllStorageObjects<AttributeWidget>().ForEach(widget => {
                // When OldRequired is true the expression becomes "$value != empty". When it is
                // false the expression is set to null, replacing any expression already there.
                widget.Validation.Expression = widget.OldRequired ? MicroflowExpression.FromString("$value != empty") : null;
                // The old message is copied whether or not OldRequired is set.
                widget.Validation.CopyMessageTextFrom(widget.OldRequiredMessage);
                FixIDs(widget);
            });

            // Reference selectors go through the same steps as attribute widgets.
            project.GetAllStorageObjects<ReferenceSelector>().ForEach(selector => {
                selector.Validation.Expression = selector.OldRequired ? MicroflowExpression.FromString("$value != empty") : null;
                selector.Validation.CopyMessageTextFrom(selector.OldRequiredMessage);
                FixIDs(selector);
            });
        }
    }
}
