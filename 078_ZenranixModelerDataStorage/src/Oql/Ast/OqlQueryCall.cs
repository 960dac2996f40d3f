/*
 * Represents a sub-query that calls a named data set, given as quoted module and data set tokens,
 * with a list of argument expressions. The data set identifier is built from the token texts and
 * writes quoted names back to the tokens when the data set is renamed. Each pass handles the data
 * set first and then forwards to the argument expressions. The data set is resolved against the
 * context each time its column types or columns are needed, and an unresolved data set yields an
 * empty list rather than an error.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class OqlQueryCall : SubQuery
    {
        private readonly IToken moduleNameToken;
        private readonly IToken dataSetNameToken;
        private readonly DataSetIdentifier dataSetId;
        /// <summary>
        /// Starts empty and is filled through Arguments.
        /// </summary>
        private readonly List<Expr> arguments;

        internal DataSetIdentifier DataSetId
        {
            get
            {
                return this.dataSetId;
            }
        }
        internal List<Expr> Arguments
        {
            get
            {
                return this.arguments;
            }
        }
        internal OqlQueryCall(IToken moduleNameToken, IToken dataSetNameToken)
        {
            this.moduleNameToken = moduleNameToken;
            this.dataSetNameToken = dataSetNameToken;
            // Quotes are stripped first, so the tokens "Sales" and "Orders" give the identifier
            // text Sales.Orders.
            this.dataSetId = DataSetIdentifier.FromString(OqlQueryCall.GetTokenText(moduleNameToken) + "." + OqlQueryCall.GetTokenText(dataSetNameToken));
            this.dataSetId.Changed += delegate
            {
                // Names are written back wrapped in double quotes, the token form that
                // GetTokenText strips.
                this.moduleNameToken.Text = string.Format("\"{0}\"", this.dataSetId.ParentId.Name);
                this.dataSetNameToken.Text = string.Format("\"{0}\"", this.dataSetId.Name);
            };
            this.arguments = new List<Expr>();
        }
        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // The base sub-query is post-processed before the arguments.
            base.PostProcess(context, scope);
            foreach (Expr current in this.arguments)
            {
                current.PostProcess(context, scope);
            }
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(this.dataSetId);
            foreach (Expr current in this.arguments)
            {
                current.CollectIdentifiers(identifiers);
            }
        }
        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            // An unknown data set is reported, but the arguments are still checked, so both kinds
            // of error can appear together.
            if (this.dataSetId.Resolve(context) == null)
            {
                errors.LegacyAddError("Unknown " + Description.TypeAndName(this.dataSetId, true, true) + ".", base.Range);
            }
            foreach (Expr current in this.arguments)
            {
                current.CheckForErrors(context, errors);
            }
        }
        internal override List<DataType> GetColumnTypes(IHasContext context)
        {
            List<DataType> list = new List<DataType>();
            IDataSet dataSet = this.dataSetId.Resolve(context);
            if (dataSet != null)
            {
                list.AddRange(dataSet.Source.GetColumnTypes());
            }
            return list;
        }
        internal override List<OqlColumn> GetColumns(IHasContext context)
        {
            List<OqlColumn> list = new List<OqlColumn>();
            IDataSet dataSet = this.dataSetId.Resolve(context);
            if (dataSet != null)
            {
                if (dataSet.Source is OqlDataSetSource)
                {
                    OqlQuery query = ((OqlDataSetSource)dataSet.Source).Query;
                    // A missing nested query, or one whose IsValid is false, leaves the list
                    // empty.
                    if (query != null && query.IsValid)
                    {
                        // Replaces the list with the nested query's own columns.
                        list = query.Query.GetColumns(context);
                    }
                }
                else
                {
                    // Any source that is not an OqlDataSetSource is cast to JavaDataSetSource, and
                    // a source of another type makes this cast throw.
                    foreach (DataSetColumn current in ((JavaDataSetSource)dataSet.Source).Columns)
                    {
                        // Each declared column becomes a SubQueryColumn with its declared name and
                        // type.
                        list.Add(new SubQueryColumn(current.Name, current.Type));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Only the arguments are searched for referred columns.
        /// </summary>
        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (Expr current in this.arguments)
            {
                current.CollectReferredColumns(columns, inAggregate);
            }
        }
    }
}
