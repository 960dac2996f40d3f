/*
 * Describes a column that a query source offers, by name and data type, and turns a reference to
 * it into a path step. AttributeColumn backs such a column with an entity attribute.
 */
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using System;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    internal abstract class OqlColumn
    {
        internal abstract string Name
        {
            get;
        }
        internal abstract DataType Type
        {
            get;
        }
        internal abstract OqlPathStep CreateStep(IToken columnNameToken);
    }
    internal class AttributeColumn : OqlColumn
    {
        private readonly IAttr attribute;

        internal IAttr Attribute
        {
            get
            {
                return this.attribute;
            }
        }
        internal override string Name
        {
            get
            {
                return this.attribute.Name;
            }
        }
        internal override DataType Type
        {
            get
            {
                // Computed on each read, so it follows later changes to the attribute.
                return DataType.FromAttribute(this.attribute);
            }
        }
        internal AttributeColumn(IAttr attribute)
        {
            this.attribute = attribute;
        }
        internal override OqlPathStep CreateStep(IToken columnNameToken)
        {
            // The step keeps the token so that renaming the attribute rewrites the query text.
            return new AttributeStep(columnNameToken, this.attribute);
        }
    }
}
