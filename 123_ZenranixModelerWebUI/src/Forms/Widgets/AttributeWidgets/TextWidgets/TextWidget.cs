/*
 * Base for text input widgets with a placeholder, adding a maximum length. The limit is kept in a
 * MaxLength object as a code, exposed through an undoable property, and the persisted value is
 * computed on read: it comes from the bound string attribute when the length type is Attribute,
 * and from the code otherwise. Check compares the code with the limit of a bound string attribute
 * and reports a mismatch.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets
{
    [ModelClass("Forms", "TextWidget")]
    public abstract class TextWidget : InputWidgetWithPlaceholder
    {
        #region data
        private readonly MaxLength maxLength;
        #endregion

        protected TextWidget(IWidgetContainer container) : base(container)
        {
            maxLength = new MaxLength(this);
        }

        #region Properties
        [ModelProperty("MaxLengthCode", RetentionType.Storage)]
        public int MaxLengthCode
        {
            get { return maxLength.DbCode; }
            // The change goes through UndoManager.PropDo, so it can be undone as 'maximum length'.
            set { UndoManager.PropDo(this, "maximum length", delegate { maxLength.DbCode = value; }); }
        }
        [ModelProperty("MaxLength", RetentionType.Persistence)]
        protected int DbMaxLength
        {
            get
            {
                // In Attribute mode the length follows the bound string attribute, and 200 is the
                // fallback passed to Apply when the path does not give a string attribute type.
                if (maxLength.MaxLengthType == MaxLength.MaxLengthTypeEnum.Attribute)
                {
                    var type = AttributePath.Resolve(this).Apply(a => a.Type) as StringAttributeType;
                    return type.Apply(t => t.Length, 200);
                }
                else 
                {
                    // In any other mode the stored code is persisted unchanged.
                    return maxLength.DbCode;
                }
            }
        }
        public MaxLength MaxLength
        {
            get { return maxLength; }
        }
        #endregion

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Widgets with no attribute path skip the length checks.
            if (AttributePath != null)
            {
                string typeDescription = this.Type(true);
                var a = IdentifierUtil.Resolve(AttributePath.AttributeId, this);
                StringAttributeType type = a.Apply(x => x.Type) as StringAttributeType;
                // Only limited string attributes are checked; unlimited or non-string attributes
                // accept any maximum, and an unresolved one is reported by the path check.
                if (type != null && !type.HasUnlimitedLength)
                {
                    // A code of 0 means unlimited, as the message states; with an attribute
                    // limited to 100, code 0 fails here, code 150 fails the next test, and code 80
                    // passes both.
                    if (MaxLengthCode == 0)
                    {
                        problems.LegacyAddError("Maximum length of " + typeDescription + " is 'unlimited' but the attribute is limited to {0} characters.", type.Length).At(this);
                    }
                    if (MaxLengthCode > type.Length)
                    {
                        problems.LegacyAddError("Maximum length of " + typeDescription + " is {0} but the attribute is limited to {1} characters.", MaxLengthCode, type.Length).At(this);
                    }
                }
            }
        }
    }
}
