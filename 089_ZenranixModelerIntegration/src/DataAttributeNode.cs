/*
 * A tree node that presents a published attribute inside a data-member tree, together with its
 * editing rules. Exposed-name edits pass through CanSetExposedName, and the setter drops them
 * silently when that Result fails. The nillable rule rejects Boolean attributes and then defers to
 * the base rule. A password-hash warning is shown for hashed-string attributes of user entities.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Integration
{
    public class DataAttributeNode : DataMemberNode
    {
        private IDataAttribute DataAttribute { get; }

        /// <summary>
        /// The icon is read from the static GetIcon property while the node is being constructed.
        /// </summary>
        public DataAttributeNode(IDataAttribute element, DataMemberNode parent, DataMemberNodeFactory factory) : base(element, parent, GetIcon,factory, false)
        {
            DataAttribute = element;
        }

        /// <summary>
        /// System date-time attributes are shown with a "System." prefix; for example, an
        /// identifier named X displays as "System.X".
        /// </summary>
        public override string Name => DataAttribute.IsSystemDateTimeAttribute ? "System." + DataAttribute.AttributeId.Name : DataAttribute.AttributeId.Name;
        public override string ExposedName
        {
            get => DataMember.GetExposedName();
            set
            {
                // A rejected edit is ignored without any error, so callers that need the reason
                // must query CanSetExposedName.
                if (CanSetExposedName.Failed) { return; }
                DataMember.ExposedName = value;
            }
        }

        public override string TopLevelName => ExposedName;

        public override Result CanSetIsNillable
        {
            get
            {
                // An unresolved attribute (null) passes the Boolean test, so only the base rule
                // decides in that case.
                var a = DataAttribute.Attribute;
                return 
                    Result.Conditional(a is not { Type: BooleanAttributeType }, (LocalizableString)("Boolean attribute '" + Name + "' cannot be nillable in web services."))
                        .And(base.CanSetIsNillable);
            }
        }

        /// <summary>
        /// Both the duplicate-name check and the WSDL naming check are combined, so a single Result
        /// can carry either failure.
        /// </summary>
        protected override Result ValidateTopLevelName =>
            Result.Conditional(!HasDuplicateTopLevelName(), (LocalizableString)$"Member '{Name}' has an exposed name '{ExposedName}' that already exists.")
                .And(WsdlUtil.CheckExposedName($"member '{Name}'", ExposedName, "exposed name"));

        public override Result CanSetExposedName => 
            Result.Conditional(!IsRoot, (LocalizableString)"The exposed name of the root entity cannot be set.")
                .And(CanBeChanged("The exposed name"));

        /// <summary>
        /// This always fails, because attributes have no item name.
        /// </summary>
        public override Result CanSetExposedItemName => Result.Failure((LocalizableString)"The exposed item name of attributes cannot be set.");

        public override IEnumerable<string> WarningMessages
        {
            get
            {
                // Yields at most one message, taken from the CanExposeSafely failure.
                var isValidResult = CanExposeSafely;
                if (isValidResult.Failed)
                {
                    yield return (string)isValidResult.ErrorMessage;
                }
            }
        }

        protected override bool RefersToSameSource(DataMemberNode other)
        {
            // Two nodes count as the same source only when both are attribute nodes whose data
            // members are equal under ==.
            return other is DataAttributeNode && other.DataMember == DataMember;
        }

        /// <summary>
        /// Every attribute node gets the icon registered for the Attr domain type.
        /// </summary>
        static Image GetIcon => iconManager.Value.GetIcon(typeof(DomainModels.Attr));

        public Result CanExposeSafely => Result.Conditional(!IsUserPassword,
            (LocalizableString) "When exposing a password hash, there is a risk that someone does a brute-force attack to obtain the original plain-text password.\r\nThe risk is considerably less when you use a strong hashing algorithm ('BCrypt' or 'SSHA256', see app settings).");

        /// <summary>
        /// Resolves the attribute twice. A null attribute fails the type pattern, so the result is
        /// false.
        /// </summary>
        private bool IsUserPassword => DataAttribute.Attribute is { Type: HashedStringAttributeType } && EntityUtil.IsUserEntity(DataAttribute.Attribute.Container);
    }
}
