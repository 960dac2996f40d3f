/*
 * Recursively simplifies a query constraint tree by merging two consecutive related-entity hops
 * that meet on "id" in the same context into a single hop. Optimize descends through function
 * arguments and Next chains, and IsUsed checks that the context a merge would drop is not
 * referenced later in the chain.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    public class QueryConstraintOptimizer
    {
        public static QueryConstraint Optimize(QueryConstraint qc)
        {
            switch (qc)
            {
                case FunctionQueryConstraint fqc:
                    return fqc with
                    {
                        Args = fqc.Args.Select(Optimize).ToArray()
                    };
                case RelatedEntityQueryConstraint
                {
                    Right: { Name: "id" },
                    Next: RelatedEntityQueryConstraint
                    {
                        Left: { Name: "id" }
                    } relatedEntityQueryConstraint2
                } relatedEntityQueryConstraint:
                    if (relatedEntityQueryConstraint.Right.Context == relatedEntityQueryConstraint2.Left.Context
                        && !IsUsed(relatedEntityQueryConstraint2.Next, relatedEntityQueryConstraint.Right.Context))
                    {
                        // Example: a hop A.x→B.id followed by a hop B.id→C.y with Next n, where B
                        // is not used in n, becomes one hop A.x→C.y with Next n.
                        return new RelatedEntityQueryConstraint(
                            relatedEntityQueryConstraint.Left,
                            relatedEntityQueryConstraint2.RightEntity,
                            relatedEntityQueryConstraint2.Right,
                            relatedEntityQueryConstraint2.Next
                        );
                    }

                    // Otherwise keep this hop and continue optimizing from the second hop.
                    return relatedEntityQueryConstraint with
                    {
                        Next = Optimize(relatedEntityQueryConstraint2)
                    };
                case RelatedEntityQueryConstraint { Next: var next } relatedEntityQueryConstraint
                    when next != null:
                    return relatedEntityQueryConstraint with
                    {
                        Next = Optimize(next)
                    };
                default:
                    return qc;
            }
        }

        /// <summary>
        /// True if an attribute in contextEntity, or a hop starting from it, appears below; hops
        /// from other contexts are followed through Next, and null or any other node counts as
        /// unused.
        /// </summary>
        private static bool IsUsed(QueryConstraint? qc, string contextEntity)
        {
            return qc switch
            {
                FunctionQueryConstraint fqc => Array.Exists(fqc.Args, arg => IsUsed(arg, contextEntity)),
                RelatedEntityQueryConstraint rqc when rqc.Left.Context != contextEntity => IsUsed(rqc.Next, contextEntity),
                RelatedEntityQueryConstraint => true,
                AttributeQueryConstraint aqc => aqc.Context == contextEntity,
                _ => false
            };
        }
    }
}
