/*
 * Represents a column reference given as a path, with type resolution, scope binding and
 * identifier collection all delegated to the PathIdentifier. Its error check adds rules on the
 * path's last step. Column collection records the path together with whether it appears inside an
 * aggregate, and ColumnInfo is the record used for that.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class ColumnExpr : Expr
    {
        internal ColumnExpr(PathIdentifier path)
        {
            Path = path;
        }

        internal PathIdentifier Path { get; }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            return Path.GetDataTypeAndAttributeType(context);
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>();
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            Path.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            Path.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            CheckForErrors(context, errors, false);
        }
        
        /// <summary>
        /// allowAsterisk lets a caller accept a path ending in '*', and the Expr override always
        /// passes false. The last-step checks run only when Path.Path is non-null, while
        /// Path.CheckForErrors runs in every case.
        /// </summary>
        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors, bool allowAsterisk)
        {
            if (Path.Path != null)
            {
                var lastStep = Path.Path.LastStep;

                // An AllColumnsStep counts as supported, so a '*' path can get only the asterisk
                // message below, never both.
                if (!IsSupportedStep(context, lastStep))
                {
                    errors.LegacyAddError(Localizations.I18n("The path '{0}' does not resolve to a column or association.", Path.Text), Path.Range);
                }
                if (!allowAsterisk && lastStep is AllColumnsStep)
                {
                    errors.LegacyAddError("A path ending in '*' is not allowed here.", Path.Range);
                }
            }

            Path.CheckForErrors(context, errors, false);
        }

        /// <summary>
        /// IdStep is the one step kind whose support depends on context, through its IsValid. Any
        /// step type not listed is unsupported.
        /// </summary>
        private static bool IsSupportedStep(IHasContext context, OqlPathStep step)
        {
            return step switch
            {
                AttributeStep => true,
                ColumnStep => true,
                ColumnAliasStep => true,
                IdStep s => s.IsValid(context),
                AssociationStep => true,
                AllColumnsStep => true,
                _ => false
            };
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            // Each column expression adds exactly one entry, tagged with the aggregate flag passed
            // down by the enclosing node.
            columns.Add(new ColumnInfo(Path, inAggregate));
        }

        public override bool Equals(object obj)
        {
            return (obj is ColumnExpr expr) && Equals(expr);
        }

        protected bool Equals(ColumnExpr other)
        {
            return Equals(Path, other.Path);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Path);
        }
    }

    /// <summary>
    /// Pairs a referenced path with whether that reference sits inside an aggregate.
    /// </summary>
    class ColumnInfo
    {
        internal ColumnInfo(PathIdentifier path, bool aggregated)
        {
            Path = path;
            Aggregated = aggregated;
        }

        internal PathIdentifier Path { get; }
        internal bool Aggregated { get; }
    }
}
