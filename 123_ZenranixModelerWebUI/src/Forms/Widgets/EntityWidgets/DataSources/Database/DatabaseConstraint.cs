/*
 * Stores one filter condition of an offline data source: an attribute by identifier, a comparison
 * operator, and the compared value as text. Its container implements IHaveDatabaseConstraints, and
 * Check reports a missing or unresolvable attribute.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database
{
    /// <summary>
    /// A condition on the objects an offline (database) data source gives: an attribute compared
    /// with a value, e.g. Status = 'Open'.
    /// </summary>
    [ModelClass("Forms", "DatabaseConstraint", SdkName = "Pages$DatabaseConstraint")]
    public sealed class DatabaseConstraint : DocumentObject<IHaveDatabaseConstraints>, ICheckable
    {
        private readonly UndoAware<AttributeIdentifier> _attributeId;
        private readonly UndoAware<DatabaseConstraintOperator> _operator;
        private readonly UndoAware<string> _value;

        /// <summary>
        /// A new constraint has no attribute, compares with Equals and holds an empty value, so it
        /// fails Check until an attribute is chosen.
        /// </summary>
        public DatabaseConstraint(IHaveDatabaseConstraints container) : base(container)
        {
            _attributeId = new UndoAware<AttributeIdentifier>(this, null);
            _operator = new UndoAware<DatabaseConstraintOperator>(this, DatabaseConstraintOperator.Equals);
            _value = new UndoAware<string>(this, "");
        }

        /// <summary>
        /// Optional for storage, but Check requires it.
        /// </summary>
        [ModelProperty("Attribute", RetentionType.Model, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        [ModelProperty("Operator", RetentionType.Persistent, SdkName = "operator")]
        public DatabaseConstraintOperator Operator
        {
            get { return _operator.Value; }
            set { _operator.Value = value; }
        }

        /// <summary>
        /// The value compared with, as text ("true", "12", "Open").
        /// </summary>
        [ModelProperty("Value", RetentionType.Persistent, SdkName = "value")]
        public string Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }

        public void Check(IProblems problems)
        {
            // Only the attribute is checked here; the operator and the value text are not compared
            // with the attribute's type.
            if (AttributeId == null)
                problems.LegacyAddError("No attribute is selected for the constraint.").At(this);
            else if (AttributeId.ApplyResolve(this) == null)
                problems.LegacyAddError("The attribute '{0}' of the constraint does not exist.", AttributeId.Name).At(this);
        }
    }
}
