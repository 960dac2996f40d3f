/*
 * Checks the predicates of an XPath constraint for function calls placed where a Boolean or
 * aggregation result is not allowed. For each predicate, a fresh private visitor walks the tree
 * and keeps two stacks. One stack holds a flag for whether the current position is restricted. The
 * other holds a constraint context that narrows to each entity step's entity. Location paths and
 * function-call arguments are walked unrestricted, and only an entity step's sub-expression is
 * walked restricted; errors go into the ErrorCollection passed to Check.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    [Service]
    public class AllowedFunctionsInPathExpressionChecker : IXPathConstraintChecker
    {
        public void Check(XPathConstraint constraint, IXPathConstraintContext context, ErrorCollection errors)
        {
            // Null Predicates means nothing is checked; a new visitor per predicate means every
            // walk starts with only the base entries on both stacks.
            constraint.Predicates?.ForEach(predicate => predicate.Accept(new AllowedFunctionsInPathChecker(context, errors)));
        }

        private class AllowedFunctionsInPathChecker : ExprVisitor<AllowedFunctionsInPathChecker>
        {
            private readonly ErrorCollection errors;
            private readonly FunctionLibrary functionLibrary = new FunctionLibrary(true);
            /// <summary>
            /// The bottom entry pushed by the constructor is never popped, so Peek always has a
            /// value; pushes and pops are paired in try/finally, so an exception still restores the
            /// previous flag.
            /// </summary>
            private readonly Stack<bool> restrictFunctions = new Stack<bool>();
            private readonly Stack<IXPathConstraintContext> contextStack = new Stack<IXPathConstraintContext>();

            public AllowedFunctionsInPathChecker(IXPathConstraintContext context, ErrorCollection errors)
            {
                this.errors = errors;
                restrictFunctions.Push(false);
                contextStack.Push(context);
            }

            private bool IsInRestrictedContext()
            {
                return restrictFunctions.Peek();
            }

            private T _InFunctionContext<T>(bool restricted, Func<T> action)
            {
                restrictFunctions.Push(restricted);
                try
                {
                    return action();
                }
                finally
                {
                    restrictFunctions.Pop();
                }
            }

            private void WithRestrictedFunctionContext<T>(Func<T> action)
            {
                _InFunctionContext(true, action);
            }

            private T WithoutRestrictedFunctionContext<T>(Func<T> action)
            {
                return _InFunctionContext(false, action);
            }

            private IXPathConstraintContext CurrentContext()
            {
                return contextStack.Peek();
            }

            private void WithContext(IXPathConstraintContext context, Action action)
            {
                contextStack.Push(context);
                try
                {
                    action();
                }
                finally
                {
                    contextStack.Pop();
                }
            }

            public override AllowedFunctionsInPathChecker Visit(LocationPath locationPath)
            {
                // A path clears any restriction from its surroundings; only the sub-expression of
                // an entity step inside it is restricted again.
                return WithoutRestrictedFunctionContext(() => Visit(locationPath.Path));
            }

            private AllowedFunctionsInPathChecker Visit(XPathStep step)
            {
                switch (step)
                {
                    case EntityStep entityStep:
                        return Visit(entityStep);
                    case AssociationStep associationStep:
                        return Visit(associationStep);
                }

                // Steps of other kinds, and a null step, are not descended into.
                return this;
            }

            private AllowedFunctionsInPathChecker Visit(EntityStep step)
            {
                var ctx = CurrentContext();
                // The step's entity is resolved against the enclosing context, so predicates,
                // later steps and the sub-expression are all checked against that entity until
                // WithContext pops it.
                var newContext = ctx.WithEntity(step.EntityId.Resolve(ctx));
                WithContext(newContext, () =>
                {
                    step.Predicates?.ForEach(predicate => Visit(predicate));
                    if (step.NextStep != null)
                    {
                        Visit(step.NextStep);
                    }
                    // Only the sub-expression runs restricted; predicates and the next step keep
                    // the flag of the enclosing path.
                    WithRestrictedFunctionContext(() => step.SubExpr?.Accept(this));
                });
                return this;
            }

            private AllowedFunctionsInPathChecker Visit(AssociationStep step)
            {
                if (step.EntityStep == null)
                {
                    return this;
                }

                return Visit(step.EntityStep);
            }

            public override AllowedFunctionsInPathChecker Visit(FunctionCallExpr functionCallExpr)
            {
                if (IsInRestrictedContext())
                {
                    // The type check uses a throwaway ErrorCollection, so problems it finds are
                    // not reported here; only its result type is used.
                    var type = functionCallExpr.Check(CurrentContext(), new ErrorCollection());
                    if (type == DataType.Boolean)
                    {
                        errors.AddError(ProblemDescriptions.CE5815__CANT_USE_BOOLEAN_FUNCTIONS_IN_THIS_POSITION, functionCallExpr.Range);
                    }

                    var function = functionLibrary.GetFunctions().GetOrDefault(functionCallExpr.FunctionName);
                    if (function is AggregationFunction)
                    {
                        errors.AddError(ProblemDescriptions.CE5816__CANT_USE_AGGREGATION_FUNCTIONS_IN_THIS_POSITION, functionCallExpr.Range);
                    }
                }

                // Arguments are visited unrestricted, so in f(g(x)) only f is subject to the two
                // errors above.
                WithoutRestrictedFunctionContext(() => base.Visit(functionCallExpr));
                return this;
            }

            protected override AllowedFunctionsInPathChecker Combine(List<AllowedFunctionsInPathChecker> results)
            {
                // The visitor carries no result of its own; it returns itself and reports only
                // through errors.
                return this;
            }
        }
    }
}
