/*
 * Rewrites one storage object from Float to Decimal. It first scans every microflow expression
 * property for float-specific function calls and renames them. It then switches the object's own
 * type to Decimal if it is a float attribute, constant, create-variable action, microflow
 * parameter or microflow return type. Only the first matching case applies, and objects that match
 * no case have only their expressions changed.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Conversions
{
    [Service]
    class CoreFloatToDecimalConverter : IFloatToDecimalObjectConverter
    {
        /// <summary>
        /// Maps float function names to their decimal counterparts; toFloat maps to an empty
        /// string.
        /// </summary>
        private readonly IDictionary<string, string> decimalAlternatives = new Dictionary<string, string>
        {
            { "toFloat", "" },
            { "formatFloat", "formatDecimal" },
            { "parseFloat", "parseDecimal" }
        };

        public void ConvertFloatToDecimal(IStorageObject obj)
        {
            ConvertMicroflowExpressions(obj);

            switch (obj)
            {
                // Both Float and Currency attribute types derive from FloatAttributeTypeBase, so
                // either one becomes a new DecimalAttributeType owned by the same attribute.
                case Attr attribute when attribute.Type is FloatAttributeTypeBase:
                    attribute.Type = new DecimalAttributeType(attribute);
                    break;
                case Constants.Constant constant when constant.DataType == Common.DataType.Float:
                    constant.DataType = Common.DataType.Decimal;
                    break;
                case Microflows.Actions.CreateVariableAction createVariableAction when createVariableAction.VariableDataType == Common.DataType.Float:
                    createVariableAction.VariableDataType = Common.DataType.Decimal;
                    break;
                case Microflows.MicroflowParameter microflowParameter when microflowParameter.Type == Common.DataType.Float:
                    microflowParameter.Type = Common.DataType.Decimal;
                    break;
                case Microflows.MicroflowBase microflowBase when microflowBase.ReturnType == Common.DataType.Float:
                    microflowBase.ReturnType = Common.DataType.Decimal;
                    break;
            }
        }

        private void ConvertMicroflowExpressions(IStorageObject obj)
        {
            obj.ForEachPropertyDo<MicroflowExpression>((_, microflowExpressionPointer) =>
            {
                var expression = microflowExpressionPointer.Get();
                if (expression?.Expr is null)
                {
                    return;
                }

                var updated = false;
                // Calls are renamed in place on the parsed tree, and the flag records whether any
                // name matched so that unchanged expressions are not rewritten.
                expression.Expr.ForEachExpr(e =>
                {
                    if (e is FunctionCallExpr callExpr && decimalAlternatives.ContainsKey(callExpr.FunctionName))
                    {
                        callExpr.UpdateFunctionName(decimalAlternatives[callExpr.FunctionName]);
                        updated = true;
                    }
                });

                // The edited tree is printed and parsed again, and the new expression is stored
                // through the pointer; for example, parseFloat($s) becomes parseDecimal($s).
                if (updated)
                {
                    var updatedExpression = MicroflowExpression.FromString(expression.ToString());
                    microflowExpressionPointer.Set(updatedExpression);
                }
            });
        }
    }
}
