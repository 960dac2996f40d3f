/*
 * Turns XPath predicates into a JSON description of a query constraint, and lists the arguments a
 * constraint needs at runtime. Write combines the predicates, and WriteExpr converts the
 * expression to a QueryConstraint tree, transforms and optimizes it, and hands it to WriteToJson,
 * which walks the tree recursively and writes one object per node. GatherArguments works
 * separately, producing name, variable and optional member triples from the constraint's query
 * parameters and the entity path source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Export.Nanoflows
{
    [Service]
    internal class ConstraintWriter : IConstraintWriter
    {
        public void Write(JsonWriter writer, IEntity contextEntity, IReadOnlyCollection<XPathPredicate> xpathPredicates)
        {
            // Several predicates become one "and" call over all their expressions; exactly one is
            // written as is; an empty collection throws ArgumentException.
            if (xpathPredicates.Count > 1)
            {
                var expr = new FunctionCallExpr("and", xpathPredicates.Select(p => p.Expr).ToArray());
                WriteExpr(writer, contextEntity, expr);
            }
            else if (xpathPredicates.Count == 1)
            {
                WriteExpr(writer, contextEntity, xpathPredicates.First().Expr);
            }
            else
            {
                throw new System.ArgumentException();
            }
        }

        public IEnumerable<(string, string, Option<string>)> GatherArguments(Option<XPathConstraint> xPathConstraint, EntityPathSource entityPathSource)
        {
            // For each query parameter, the third value says which member of the variable is read:
            // an attribute name, the full association name, or none.
            return EnumerableUtil.AppendIf(XPathUtils.GatherQueryParametersFor(xPathConstraint).Select(x =>
            {
                var referencedMember = x.Item2.Member as AttributeStep;
                // A reference to no attribute or to "id" means the whole object is used, so only
                // an association step gives a member to bind.
                var constraint = (referencedMember == null || referencedMember.Attribute == "id") switch
                {
                    // This variable references a complex type: 'Module.Entity/Module.Entity/Reference'
                    true => x.Item2.Member as AssociationStep is var assStep && assStep != null ?
                        Option.Some(assStep.AssociationId.FullName) :
                        (Option<string>)Option.None,

                    // This references an attribute, we can rebind it with the 'root' as the source:
                    _ => Option.Some(referencedMember.Attribute)
                };

                return (x.Item1, x.Item2.VariableName, constraint);
            }),
            (entityPathSource.EntityPath.HasSteps || (xPathConstraint.HasValue && xPathConstraint.Value.UsesRuntimeToken(RuntimeTokens.CURRENT_OBJECT_TOKEN))),
                () =>
                    ("CurrentObject", entityPathSource.SourceVariable?.Name ?? DataContainerUtil.GetDefaultObjectName(entityPathSource), (Option<string>)Option.None)
            ).Distinct();
        }

        /// <summary>
        /// The order matters: functions are pushed down on the converted tree before it is
        /// optimized, and only the optimized tree is written.
        /// </summary>
        static void WriteExpr(JsonWriter writer, IEntity contextEntity, Expr expr)
        {
            var qf = XPathToQueryFilterConverter.Convert(expr, contextEntity);
            var p =  QueryConstraintTransformer.PushFunctionsDown(qf);
            var qf1 = QueryConstraintOptimizer.Optimize(p);

            WriteToJson(writer, qf1);
        }

        static void WriteToJson(JsonWriter writer, QueryConstraint qf)
        {
            // Every node becomes a JSON object whose "type" field names its kind; child
            // constraints are written recursively in place.
            switch(qf)
            {
                case AttributeQueryConstraint attr:
                        writer.WriteStartObject();
                        writer.WriteProperty("type", "attribute");
                        writer.WriteProperty("attribute", attr.Name);
                        writer.WriteProperty("context", attr.Context);
                        writer.WriteProperty("attributeType", attr.Type);
                    writer.WriteEndObject();
                    break;
                case ValueQueryConstraint attr:
                    writer.WriteStartObject();
                        writer.WriteProperty("type", "literal");
                        writer.WriteProperty("value", attr.Value);
                    writer.WriteEndObject();
                    break;
                case FunctionQueryConstraint func:
                    writer.WriteStartObject();
                        writer.WriteProperty("type", "function");
                        writer.WriteProperty("name", func.Name);
                        // Function arguments are written in order as an array of nested constraint
                        // objects.
                        writer.WriteStartArrayProperty("parameters");
                            Array.ForEach(func.Args, arg => WriteToJson(writer, arg));
                        writer.WriteEndArray();
                    writer.WriteEndObject();
                    break;
                case RelatedEntityQueryConstraint related:
                    writer.WriteStartObject();
                        writer.WriteProperty("type", "relatedEntity");
                        writer.WritePropertyName("left");
                        WriteToJson(writer, related.Left);
                        writer.WriteProperty("rightEntity", related.RightEntity);
                        // The alias of the right entity is taken from the context of the
                        // right-hand constraint.
                        writer.WriteProperty("rightEntityAlias", related.Right.Context);
                        writer.WritePropertyName("right");
                        WriteToJson(writer, related.Right);
                        // "next" is present only when the related-entity node chains to a further
                        // one.
                        if (related.Next != null)
                        {
                            writer.WritePropertyName("next");
                            WriteToJson(writer, related.Next);
                        }
                    writer.WriteEndObject();
                    break;
                case TokenQueryConstraint tk:
                    writer.WriteStartObject();
                        writer.WriteProperty("type", "token");
                        writer.WriteProperty("name", tk.Name);
                    writer.WriteEndObject();
                    break;
                case VariableQueryConstraint v:
                    writer.WriteStartObject();
                        writer.WriteProperty("type", "variable");
                        writer.WriteProperty("name", v.Name);
                        // "attribute" is written only when the variable refers to an attribute of
                        // its object.
                        v.Attribute.Do(attribute => writer.WriteProperty("attribute", attribute));
                    writer.WriteEndObject();
                    break;
                default:
                    // Any other constraint subtype cannot be written and throws ArgumentException.
                    throw new System.ArgumentException();
            }
            
        }
    }
}
