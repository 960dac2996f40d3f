/*
 * A model expression node that names a variable and, optionally, a member reached through it.
 * Variable starts as a NoVariableRef placeholder and cannot be set to null. Member starts as null
 * and may stay null. Each setter stores the new value and then points its Container at this node;
 * the member step is skipped when the member is null.
 */
using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;

namespace Zenranix.Modeler.Expressions
{
    [ModelClass("Expressions", "VariableRefExpression", SdkName = "Expressions$VariableRefExpression")]
    public sealed class VariableRefExpression : Expression
    {
        #region Field declarations

        private readonly UndoAware<VariableRef> _variable;
        private readonly UndoAware<MemberRef> _member;

        #endregion

        #region Constructor

        public VariableRefExpression(IDocumentObject container) : base(container)
        {
            _variable = new UndoAware<VariableRef>(this, new NoVariableRef(this));
            _member = new UndoAware<MemberRef>(this, null);
        }

        #endregion

        #region Properties

        [ModelProperty("Variable", RetentionType.Persistent,SdkName = "variable")]
        public VariableRef Variable
        {
            get { return _variable.Value; }
            set
            {
                // Rejecting null keeps Variable always holding a reference object, with the
                // NoVariableRef placeholder covering the unset case.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _variable.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("Member", RetentionType.Persistent,SdkName = "member", Optional = true)]
        public MemberRef Member
        {
            get { return _member.Value; }
            set
            {
                _member.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        #endregion
    }
}
