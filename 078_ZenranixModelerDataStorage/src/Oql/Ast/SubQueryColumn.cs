/*
 * A sub-query column known only by a fixed name and data type, such as a declared data set column.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    internal class SubQueryColumn : OqlColumn
    {
        private readonly string name;
        private readonly DataType type;

        internal override string Name
        {
            get
            {
                return this.name;
            }
        }
        internal override DataType Type
        {
            get
            {
                return this.type;
            }
        }
        public SubQueryColumn(string name, DataType type)
        {
            this.name = name;
            this.type = type;
        }
        /// <summary>
        /// The token is ignored because the step carries only the type, so no rename is tracked for
        /// this column.
        /// </summary>
        internal override OqlPathStep CreateStep(Antlr.Runtime.IToken columnNameToken)
        {
            return new ColumnStep(this.type);
        }
    }
}
