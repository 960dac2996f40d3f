/*
 * Model object for basic authentication, holding the username and password as undoable Value
 * properties. Both start as constant references owned by this scheme. The scheme reports their
 * usages and problems to the surrounding model tooling.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Integration
{
    [SelectableElement]
    [UINameAttribute("Basic authentication")]
    [ModelClass("Rest", "BasicAuthenticationScheme", SdkName = "Rest$BasicAuthenticationScheme")]
    public sealed class BasicAuthenticationScheme : AuthenticationScheme, IHasUsages, ICheckable
    {
        /// <summary>
        /// UndoAware wrappers make each assignment part of the document's undo history.
        /// </summary>
        private readonly UndoAware<Value> _username;
        private readonly UndoAware<Value> _password;

        public BasicAuthenticationScheme(IDocumentObject container) : base(container)
        {
            // Each property gets its own ConstantValue whose container is this scheme. This
            // container is what GetConstantValue resolves against.
            _username = new UndoAware<Value>(this, new ConstantValue(this));
            _password = new UndoAware<Value>(this, new ConstantValue(this));
        }

        [ModelProperty("Username", RetentionType.Default, SdkName = "username")]
        public Value Username
        {
            get => _username.Value;
            // Null is rejected before any undoable change is recorded, so the property always
            // holds a Value.
            set
            {
                if (value is null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _username.Value = value;
                // Re-parents the assigned value after storing it, so later constant resolution and
                // usage reporting see this scheme as its owner.
                value.Container = this;
            }
        }

        [ModelProperty("Password", RetentionType.Default, SdkName = "password")]
        public Value Password
        {
            get => _password.Value;
            set
            {
                if (value is null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _password.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Points both existing constant values at new identifiers rather than replacing the Value
        /// objects. This throws InvalidCastException if either property currently holds a
        /// non-constant Value.
        /// </summary>
        public void Update(ConstantIdentifier username, ConstantIdentifier password)
        {
            ((ConstantValue)Username).ValueId = username;
            ((ConstantValue)Password).ValueId = password;
        }

        /// <summary>
        /// Non-constant values are skipped. Each usage is tagged with this scheme and the property
        /// name so it can be located later.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            (Username as ConstantValue)?.CollectUsages(addUsage, this, nameof(Username));
            (Password as ConstantValue)?.CollectUsages(addUsage, this, nameof(Password));
        }

        /// <summary>
        /// Only constant values are checked, with the same scheme and property-name context as
        /// usage collection.
        /// </summary>
        public void Check(IProblems problems)
        {
            (Username as ConstantValue)?.Check(problems, this, nameof(Username));
            (Password as ConstantValue)?.Check(problems, this, nameof(Password));
        }

        public override string GetHelpPageName()
        {
            return "consumed-rest-service";
        }
    }
}
