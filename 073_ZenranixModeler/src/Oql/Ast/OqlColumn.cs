/*
 * Describes the columns a path can address and builds the matching path step for each: an entity's
 * ID, an entity attribute, or a caller-described column. Only the attribute column links its step
 * to the name token, so only that step follows later renames.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;


namespace Zenranix.Modeler.Oql.Ast
{
    public abstract class OqlColumn
    {
        public abstract string Name { get; }

        public abstract DataType Type { get; }

        public abstract OqlPathStep CreateStep(ITextToken columnNameToken);
    }
    
    /// <summary>
    /// ID column of an entity. Its name is always "ID" and its type is the entity's ID type.
    /// </summary>
    public class IdColumn : OqlColumn
    {
        internal readonly IEntity entity;

        internal IdColumn(IEntity entity)
        {
            this.entity = entity;
        }

        public override string Name => "ID";
        
        public override DataType Type => DataType.Id(entity);

        public override OqlPathStep CreateStep(ITextToken columnNameToken)
        {
            // The step is built from the entity identifier alone.
            return new IdStep(entity.Identifier);
        }
    }

    /// <summary>
    /// An attribute of the entity of a table; Table.GetColumns gives one per attribute.
    /// </summary>
    public class AttributeColumn : OqlColumn
    {
        private readonly IAttr attribute;

        internal AttributeColumn(IAttr attribute)
        {
            this.attribute = attribute;
        }

        public override string Name => attribute.Name;

        public override DataType Type => DataType.FromAttribute(attribute);

        /// <summary>
        /// The step renames the name token when the attribute is renamed.
        /// </summary>
        public override OqlPathStep CreateStep(ITextToken columnNameToken)
        {
            return new AttributeStep(columnNameToken, attribute);
        }
    }

    public class SubQueryColumn : OqlColumn
    {
        private readonly IAttributeType attributeType;

        /// <summary>
        /// Name, data type and attribute type are all supplied by the caller and returned
        /// unchanged.
        /// </summary>
        public SubQueryColumn(string name, DataType type, IAttributeType attributeType)
        {
            this.Name = name;
            this.Type = type;
            this.attributeType = attributeType;
        }

        public override string Name { get; }
        
        public override DataType Type { get; }
        
        public override OqlPathStep CreateStep(ITextToken columnNameToken)
        {
            // The step is built from the stored types alone, so it has no link to the name token
            // and no rename handling.
            return new ColumnStep(Type, attributeType);
        }
    }
}
