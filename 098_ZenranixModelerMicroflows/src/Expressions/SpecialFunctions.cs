/*
 * Defines the built-in functions isNew and isSynced, which share one rule. The single argument
 * must be a bare object variable, not a member access or any other expression, and the result is
 * Boolean. Each function also exposes one autocomplete signature taking AnyObject and returning
 * Boolean.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
    internal class IsNewFunction : FunctionDefinitionBase<Expr>, IHasSignatures
    {
        public IsNewFunction()
            : base("isNew")
        {
        }

        public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
        {
            // FirstOrDefault gives null for an empty argument list. The Count test comes first in
            // the || chain, so argumentTypes[0] is read only when exactly one argument exists.
            VariableExpr variable = arguments.FirstOrDefault() as VariableExpr;
            if (arguments.Count != 1 || variable == null || variable.Member != null || !argumentTypes[0].IsObject)
            {
                errors.LegacyAddError((LocalizableString)"The argument of function 'isNew' must be an object variable reference without a member.", range);
                return DataType.Unknown;
            }

            return DataType.Boolean;
        }

        /// <summary>
        /// The autocomplete hint advertises one AnyObject parameter, while Check is stricter and
        /// also requires a variable reference without a member.
        /// </summary>
        public IEnumerable<AutoCompleteSignature> Signatures
        {
            get
            {
                AutoCompleteSignature autoCompleteSignature = new AutoCompleteSignature();
                autoCompleteSignature.ParameterTypes = new[] { DataType.AnyObject };
                autoCompleteSignature.ReturnType = DataType.Boolean;
                yield return autoCompleteSignature;
            }
        }
    }

    internal class IsSyncedFunction : FunctionDefinitionBase<Expr>, IHasSignatures
    {
        public IsSyncedFunction()
            : base("isSynced")
        {
        }

        public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
        {
            // Applies the same acceptance rule as isNew, written as nested checks; every failing
            // path falls through to the single error below.
            if (arguments.Count == 1)
            {
                VariableExpr variable = arguments.FirstOrDefault() as VariableExpr;
                if (variable != null && variable.Member == null)
                {
                    if (argumentTypes[0].IsObject)
                    {
                        return DataType.Boolean;
                    }
                }
            }

            errors.LegacyAddError((LocalizableString)"The argument of function 'isSynced' must be an object variable reference without a member.", range);
            return DataType.Unknown;
        }

        public IEnumerable<AutoCompleteSignature> Signatures
        {
            get
            {
                AutoCompleteSignature autoCompleteSignature = new AutoCompleteSignature();
                autoCompleteSignature.ParameterTypes = new[] { DataType.AnyObject };
                autoCompleteSignature.ReturnType = DataType.Boolean;
                yield return autoCompleteSignature;
            }
        }
    }
}
