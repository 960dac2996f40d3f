using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.Validations;

namespace Zenranix.Modeler.WebUI.Conversions
{
    /// <summary>
    /// Replace bugged "$value != empty" expression with a safe one.
    /// This is used for all supported attribute types, except boolean, as "$value != empty"
    /// is actually used to make checkboxes required.
    /// </summary>
    public class RequiredWidgetValidationConversion : OneTimeConversionBase
    {
        public override string Name =>
            "RequiredWidgetValidationConversion";

        public override void Convert(IProject project)
        {
            // Boolean is left out on purpose, because "$value != empty" is how checkboxes are made
            // required.
            var applicableKinds = new List<DataTypeKind>
            {
                DataTypeKind.Object,
                DataTypeKind.String,
                DataTypeKind.Decimal,
                DataTypeKind.DateTime,
            };

            // Matches on the exact expression text, so the same condition written with other
            // spacing is not converted; a null expression is skipped by the null-conditional.
            EnumerableUtil.ForEach(
                project.GetAllStorageObjects<WidgetValidation>().Where(validation => validation.Expression?.ToString() == "$value != empty" && applicableKinds.Contains(validation.Container.GetValueDataType().Kind)),
                validation =>
                {
                    validation.Expression = MicroflowExpression.FromString("length(toString($value)) > 0");
                    // Postprocess runs after the new expression is set so that it is processed
                    // against the widget's context.
                    validation.Postprocess();
                }
            );
        }
    }
}
