/*
 * Works out what auto-completion to offer at the end of a partly typed XPath constraint by
 * listening to the parser's callbacks. ParseConstraint feeds the text to XPathParser with a
 * listener that keeps two stacks: completion states, and the entities whose members are in scope.
 * A construct that opens a scope (a predicate bracket, a path with a separator, a variable path,
 * two kinds of literal) pushes a state when it is entered. On exit it usually pops that state only
 * if text follows the construct. So the state of whatever construct reaches the end of the trimmed
 * text stays on top, and that state is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints
{
    public class XPathAutoCompletionParser
    {
        /// <summary>
        /// Returns the top of the completion stack after the whole parse, or null when no state was
        /// pushed.
        /// </summary>
        public static AutoCompletionState ParseConstraint(IXPathConstraintContext startContext, string constraint)
        {
            var listener = new XPathAutoCompletionListener(startContext, constraint);
            XPathParser.ParseConstraint(constraint, listener);
            return listener.GetAutoCompletionState();
        }

        private class XPathAutoCompletionListener(IXPathConstraintContext startContext, string text) : XPathBaseListener
        {
            private readonly IXPathConstraintContext xpathContext = startContext;
            /// <summary>
            /// Trailing whitespace is trimmed so that spaces typed after a construct don't count as
            /// text after it in HasTextAfter.
            /// </summary>
            private readonly string text = text.TrimEnd();

            /// <summary>
            /// The top of this stack is the result; Enter callbacks push states and Exit callbacks
            /// pop them.
            /// </summary>
            private readonly Stack<AutoCompletionState> autoCompletion = new();
            /// <summary>
            /// The bottom entry is the constraint's own entity, pushed in EnterMxPathConstraint;
            /// paths and object variables push the entity they lead to.
            /// </summary>
            private readonly Stack<IEntity> contextEntities = new();

            private IEntity CurrentContextEntity => contextEntities.Count > 0 ? contextEntities.Peek() : null;

            internal AutoCompletionState GetAutoCompletionState()
            {
                return autoCompletion.Count > 0 ? autoCompletion.Peek() : null;
            }

            /// <summary>
            /// True when the trimmed text goes on past the token; e.g. for text "abc" (length 3), a
            /// token ending at index 2 gives 3 &lt; 3, false, so that construct ends the input.
            /// </summary>
            private bool HasTextAfter(IToken token)
            {
                return token.StopIndex + 1 < text.Length;
            }

            /// <summary>
            /// Error nodes stand for tokens the parser could not match or had to insert, so they
            /// count as absent.
            /// </summary>
            private static bool IsAvailable(ITree node)
            {
                return node != null && node is not IErrorNode;
            }

            private static bool IsAvailable(ITree[] nodes)
            {
                return nodes.Length > 0 && IsAvailable(nodes.First());
            }

            /// <summary>
            /// Resets the entity stack and seeds the completion stack with an EmptyState, so the
            /// Peek calls in EnterPredicate and ExitBinaryExpr always have an element to read.
            /// </summary>
            public override void EnterMxPathConstraint(MxPathParser.MxPathConstraintContext context)
            {
                contextEntities.Clear();
                contextEntities.Push(xpathContext.Entity);
                autoCompletion.Push(new EmptyState());
            }

            public override void EnterPredicate(MxPathParser.PredicateContext context)
            {
                // A predicate on an association or entity path reuses that path's state, so
                // suggestions inside the brackets follow the path. Any other predicate suggests
                // members and functions of the constraint context.
                if (IsAvailable(context.BRACKET_OPEN()))
                {
                    switch (autoCompletion.Peek())
                    {
                        case AssociationMemberState associationMemberState:
                            autoCompletion.Push(associationMemberState);
                            break;
                        case EntityMemberState entityMemberState:
                            autoCompletion.Push(entityMemberState);
                            break;
                        default:
                            autoCompletion.Push(new EntityMemberState(xpathContext, includeFunctions: true));
                            break;
                    }
                }
            }

            public override void ExitPredicate(MxPathParser.PredicateContext context, XPathPredicate predicate)
            {
                // The pop depends only on the closing bracket, so an unclosed "[" at the end keeps
                // its state as the result.
                if (IsAvailable(context.BRACKET_CLOSE()))
                {
                    autoCompletion.Pop();
                }
            }

            public override void EnterAssociationPath(MxPathParser.AssociationPathContext context)
            {
                // Only a path that goes on with a separator or a predicate opens a scope; the
                // association is resolved against the entity currently in scope.
                if (IsAvailable(context.PATH_SEPARATOR()) || IsAvailable(context.predicate()))
                {
                    var association = IdentifierUtil.ResolveSystemAware(AssociationIdentifier.FromString(context.QUALIFIED_NAME().GetText()), xpathContext, CurrentContextEntity);
                    if (association != null)
                    {
                        autoCompletion.Push(new AssociationMemberState(CurrentContextEntity, association, xpathContext.WithEntity(CurrentContextEntity)));
                    }
                }
            }

            public override void ExitAssociationPath(MxPathParser.AssociationPathContext context, AssociationStep associationStep)
            {
                if (IsAvailable(context.PATH_SEPARATOR()) || IsAvailable(context.predicate()))
                {
                    var association = associationStep.FindAssociation(xpathContext, CurrentContextEntity);
                    // Pops only when the association resolves and more text follows the path;
                    // otherwise the association state stays as the result.
                    if (association != null && HasTextAfter(context.Stop))
                    {
                        autoCompletion.Pop();
                    }
                }
            }

            public override void EnterEntity(MxPathParser.EntityPathContext context)
            {
                // Pushes the resolved entity and a member state scoped to it; the second argument
                // is whether the path has an LPAREN token.
                if (IsAvailable(context.PATH_SEPARATOR()) || IsAvailable(context.predicate().ToArray<ITree>()))
                {
                    var currentEntity = IdentifierUtil.Resolve(EntityIdentifier.FromString(context.QUALIFIED_NAME().GetText()), xpathContext);
                    if (currentEntity != null)
                    {
                        contextEntities.Push(currentEntity);
                        var inPredicate = IsAvailable(context.LPAREN());
                        autoCompletion.Push(new EntityMemberState(xpathContext.WithEntity(currentEntity), inPredicate));
                    }
                }
            }

            public override void ExitEntity(MxPathParser.EntityPathContext context, EntityStep entityStep)
            {
                if (IsAvailable(context.PATH_SEPARATOR()) || IsAvailable(context.predicate().ToArray<ITree>()))
                {
                    var currentEntity = IdentifierUtil.Resolve(entityStep.EntityId, xpathContext);
                    // The entity scope always ends with the path, but its completion state is kept
                    // when the path reaches the end of the text.
                    if (currentEntity != null)
                    {
                        contextEntities.Pop();
                        if (HasTextAfter(context.Stop))
                        {
                            autoCompletion.Pop();
                        }
                    }
                }
            }

            /// <summary>
            /// The marker records which binary expression is being parsed, so the matching exit can
            /// tell whether an inner state was left above it.
            /// </summary>
            public override void EnterBinaryExpr(ParserRuleContext context, IToken op, ParserRuleContext[] children)
            {
                if (op != null)
                {
                    autoCompletion.Push(new MarkerState(context));
                }
            }

            public override void ExitBinaryExpr(ParserRuleContext context, FunctionCallExpr functionCallExpr)
            {
                // If an inner construct left its state on top, the marker stays beneath it and
                // that inner state remains the result.
                if (autoCompletion.Peek() is MarkerState markerState && markerState.Context == context)
                {
                    autoCompletion.Pop();
                    // When the expression ends the text and has arguments, completion moves to the
                    // right-hand side, with its first argument passed to RhsExpressionState.
                    if (functionCallExpr.Arguments.Any() && !HasTextAfter(context.Stop))
                    {
                        autoCompletion.Push(new RhsExpressionState(xpathContext.WithEntity(CurrentContextEntity), functionCallExpr.Arguments.First()));
                    }
                }
            }

            public override void EnterVariableReference(MxPathParser.VariableReferenceContext context)
            {
                if (IsAvailable(context.PATH_SEPARATOR()))
                {
                    // Drops the first character of the VARIABLE token's text before the lookup.
                    var variableName = context.VARIABLE().GetText()[1..];
                    // Only an object-typed variable changes the entity scope, so the state below
                    // sees the variable's entity when it has one.
                    LookUpEntityVariable(variableName).Do(entity => contextEntities.Push(entity));
                    autoCompletion.Push(new VariableMemberState(variableName, xpathContext.WithEntity(CurrentContextEntity)));
                }
            }

            public override void ExitVariableReference(MxPathParser.VariableReferenceContext context, VariableExpr variableExpr)
            {
                // Both stacks are restored only when text follows. The entity is popped only if
                // the same lookup that Enter used gives a value.
                if (IsAvailable(context.PATH_SEPARATOR()) && HasTextAfter(context.Stop))
                {
                    autoCompletion.Pop();
                    var variableName = context.VARIABLE().GetText()[1..];
                    if (LookUpEntityVariable(variableName).HasValue)
                    {
                        contextEntities.Pop();
                    }
                }
            }

            /// <summary>
            /// Gives an entity only for variables of object type, resolved from the type's entity
            /// id. Other or unknown variables give no value.
            /// </summary>
            private Option<IEntity> LookUpEntityVariable(string variableName)
            {
                return xpathContext.FindVariable(variableName)
                    .Where(variable => variable.Type.Kind == DataTypeKind.Object)
                    .Select(variable => IdentifierUtil.Resolve(variable.Type.EntityId, xpathContext));
            }

            public override void EnterLiteralExpr(MxPathParser.LiteralExprContext context)
            {
                // Inside a literal with token type 9 or 10, an EmptyState suppresses suggestions;
                // it stays on top if the literal ends the text.
                if (IsAvailable(context.GetToken(9, 0)) || IsAvailable(context.GetToken(10, 0)))
                {
                    autoCompletion.Push(new EmptyState());
                }
            }

            public override void ExitLiteralExpr(MxPathParser.LiteralExprContext context, LiteralExpr literalExpr)
            {
                if (IsAvailable(context.GetToken(9, 0)) || IsAvailable(context.GetToken(10, 0)))
                {
                    if (HasTextAfter(context.Stop))
                    {
                        autoCompletion.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the context of the binary expression that pushed it; ExitBinaryExpr compares it
        /// with == to find its own marker.
        /// </summary>
        private class MarkerState(ParserRuleContext context) : AutoCompletionState
        {
            public ParserRuleContext Context { get; } = context;
        }
    }
}
