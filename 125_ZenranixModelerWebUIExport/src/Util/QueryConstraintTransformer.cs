/*
 * Moves non-logical functions that take a related-entity argument inside that relation, so that
 * the function sits at the end of the Next chain and applies to the attribute reached there.
 * PushFunctionsDown walks the tree, passing through logical functions and Next chains.
 * MoveFunctionIntoRelatedEntity performs one move as four ReplaceIn passes, which swap nodes out
 * through a private placeholder and back in. The rebuilt tree is then walked again.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    public class QueryConstraintTransformer
    {
        /// <summary>
        /// Marks a vacated slot between ReplaceIn passes; it is private, so no incoming tree can
        /// already contain one.
        /// </summary>
        private class TemporaryPlaceholder : QueryConstraint
        {
        }

        public static QueryConstraint PushFunctionsDown(QueryConstraint qc)
        {
            switch (qc)
            {
                case FunctionQueryConstraint { IsLogicalFunction: true } fqc:
                    return fqc with
                    {
                        Args = fqc.Args.Select(PushFunctionsDown).ToArray()
                    };
                // Only non-logical functions reach this case, because logical ones match the case
                // above.
                case FunctionQueryConstraint { Args: { } args} fqc
                    when Array.Exists(args, arg => arg is RelatedEntityQueryConstraint):
                    return PushFunctionsDown(MoveFunctionIntoRelatedEntity(fqc));
                case RelatedEntityQueryConstraint rqc:
                    return rqc with
                    {
                        Next = PushFunctionsDown(rqc.Next)
                    };
                default: 
                    return qc;
            }
        }

        /// <summary>
        /// Example: f(rel(A→B, Next: x), 5). Pass 1 takes out the first related entity in argument
        /// order, leaving f(P, 5). Pass 2 takes the first attribute out of its Next chain, leaving
        /// rel(A→B, Next: P). Pass 3 puts x into f, giving f(x, 5). Pass 4 puts that into P, giving
        /// rel(A→B, Next: f(x, 5)). The guard in PushFunctionsDown ensures that pass 1 finds a
        /// related entity.
        /// </summary>
        private static RelatedEntityQueryConstraint MoveFunctionIntoRelatedEntity(FunctionQueryConstraint fqc)
        {
            var (modifiedFqc, oRelatedEntityQc) = ReplaceIn<FunctionQueryConstraint, RelatedEntityQueryConstraint>(fqc, new TemporaryPlaceholder(), _ => true, _ => false);
            var (modifiedRelatedEntityQc, oQc) = ReplaceIn<RelatedEntityQueryConstraint, QueryConstraint>(oRelatedEntityQc.Value, new TemporaryPlaceholder(), IsAttribute, NonLogicalFunction);
            var modifiedFqc2 = ReplaceIn<FunctionQueryConstraint, QueryConstraint>(modifiedFqc, oQc.Value, IsTemporaryPlaceholder, NonLogicalFunction).Item1;
            return ReplaceIn<RelatedEntityQueryConstraint, QueryConstraint>(modifiedRelatedEntityQc, modifiedFqc2, IsTemporaryPlaceholder, _ => false).Item1;
        }

        private static bool IsAttribute(QueryConstraint qc)
        {
            return qc is AttributeQueryConstraint;
        }

        private static bool IsLogicalFunction(QueryConstraint qc)
        {
            return qc is FunctionQueryConstraint {IsLogicalFunction: true};
        }

        private static bool NonLogicalFunction(QueryConstraint qc)
        {
            return qc is FunctionQueryConstraint && !IsLogicalFunction(qc);
        }

        private static bool IsTemporaryPlaceholder(QueryConstraint qc)
        {
            return qc is TemporaryPlaceholder;
        }

        /// <summary>
        /// Searches depth-first in argument order and replaces only the first T2 node that
        /// satisfies predicate. Returns the rebuilt tree plus the removed node, or None if nothing
        /// matched. Nodes for which skip holds are kept as they are and not searched.
        /// </summary>
        private static (T, Option<T2>) ReplaceIn<T, T2>(T qc, QueryConstraint replacement, Func<T2, bool> predicate, Func<QueryConstraint, bool> skip)
            where T : class, QueryConstraint
            where T2 : QueryConstraint
        {
            switch (qc)
            {
                case FunctionQueryConstraint fqc:
                {
                    var (args, oQc) = fqc.Args.Aggregate((Array.Empty<QueryConstraint>(), (Option<T2>)Option.None), (acc, arg) =>
                    {
                        // After a match, the remaining arguments are copied unchanged.
                        if (acc.Item2.HasValue || skip(arg))
                            return acc with
                            {
                                Item1 = acc.Item1.Append(arg).ToArray()
                            };

                        if (arg is T2 qc2 && predicate(qc2))
                            return (acc.Item1.Append(replacement).ToArray(), Option.From(qc2));

                        var (nArg, nOQc) = ReplaceIn(arg, replacement, predicate, skip);
                        return (acc.Item1.Append(nArg).ToArray(), nOQc);
                    });

                    return (fqc with
                    {
                        Args = args
                    } as T, oQc);
                }
                case RelatedEntityQueryConstraint
                {
                    Next: { } next
                } rqc:
                {
                    // Unlike the argument case, predicate is checked here before skip.
                    if (next is T2 qc2 && predicate(qc2))
                        return (rqc with
                        {
                            Next = replacement
                        } as T, Option.From(qc2));

                    if (skip(next))
                        return (rqc as T, Option.None);

                    var (nNext, nOQc) = ReplaceIn(next, replacement, predicate, skip);
                    return (rqc with
                    {
                        Next = nNext
                    } as T, nOQc);
                }
                // Any other node, including a hop with a null Next, ends the search unchanged.
                default: return (qc, Option.None);
            }
        }
    }
}
