/*
 * An abstract text-input widget keeps its maximum length as one persisted, undoable integer code.
 * From that code it derives a three-way length mode, an editable custom value, a display label and
 * the length handed to the client. A code of -1 means the bound attribute's length, 0 means
 * unlimited, and any other value is a custom limit. Validation compares the code with a limited
 * string attribute and rejects attribute-length mode on a local variable. Setting an attribute
 * path resets a non-custom mode, and moving properties copies the code and placeholder to another
 * text widget.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.TextWidgets
{
    [ModelClass("Forms", "TextWidget", SdkName = "Pages$TextWidget")]
    public abstract class TextWidget : AttributeWidgetWithPlaceholder
    {
        public const int DEFAULT_CUSTOM_LENGTH = 20;
        public const string ATTRIBUTE_LENGTH_NAME = "Attribute length";

        public enum MaxLengthTypeEnum
        {
            [Description(ATTRIBUTE_LENGTH_NAME)]
            Attribute = 0,
            Unlimited = 1,
            Custom = 2
        }

        /// <summary>   
        /// -1 (Attribute length), 
        ///  0 (Unlimited), 
        ///  anything else (Custom: value) 
        /// </summary>
        public const int DEFAULT_MAX_LENGTH_CODE = -1;
        public const Boolean DEFAULT_AUTO_FOCUS = false;

        private readonly UndoAware<Int32> _maxLengthCode;
        private readonly UndoAware<Boolean> _autoFocus;

        public int CustomMaxLength
        {
            // Outside Custom mode the getter returns DEFAULT_CUSTOM_LENGTH (20) as a starting
            // value. The setter writes the code directly, so assigning 0 or -1 here also switches
            // the mode.
            get => MaxLengthType == MaxLengthTypeEnum.Custom ? MaxLengthCode : DEFAULT_CUSTOM_LENGTH;
            set => MaxLengthCode = value;
        }

        public MaxLengthTypeEnum MaxLengthType
        {
            get
            {
                // Any code other than -1 or 0 reads as Custom, including other negatives such as
                // -5.
                switch (MaxLengthCode)
                {
                    case -1:
                        return MaxLengthTypeEnum.Attribute;
                    case 0:
                        return MaxLengthTypeEnum.Unlimited;
                    default:
                        return MaxLengthTypeEnum.Custom;
                }
            }
            set
            {
                switch (value)
                {
                    case MaxLengthTypeEnum.Attribute:
                        MaxLengthCode = -1;
                        return;
                    case MaxLengthTypeEnum.Unlimited:
                        MaxLengthCode = 0;
                        return;
                    case MaxLengthTypeEnum.Custom:
                        // Selecting Custom always resets the limit to 20, even if the widget was
                        // already Custom with another value.
                        MaxLengthCode = DEFAULT_CUSTOM_LENGTH;
                        return;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        [ModelProperty(
            "MaxLengthCode", 
            RetentionType.Persistent, 
            SdkName = "maxLengthCode"
        )]
        public Int32 MaxLengthCode
        {
            get => _maxLengthCode.Value;
            set => _maxLengthCode.Value = value;
        }

        [ModelProperty(
            "AutoFocus", 
            RetentionType.Persistent, 
            SdkName = "autoFocus"
        )]
        public Boolean AutoFocus
        {
            get => _autoFocus.Value;
            set => _autoFocus.Value = value;
        }

        /// <summary>
        /// In Attribute mode the path is resolved to its string attribute's length, falling back to
        /// ModelConstants.DEFAULT_STRING_LENGTH when there is no path or no string length. In every
        /// other mode the raw code is returned, so Unlimited yields 0.
        /// </summary>
        protected int ClientMaxLength => 
            MaxLengthType == MaxLengthTypeEnum.Attribute 
                ? AttributePath
                    ?.Resolve(this)
                    .Apply(a => a.Type)
                    .Apply(t => t as StringAttributeType)
                    .Apply(t => t.Length, defaultValue: ModelConstants.DEFAULT_STRING_LENGTH) ?? ModelConstants.DEFAULT_STRING_LENGTH
                : MaxLengthCode;

        public String GetMaxLengthDescription()
        {
            // For example, -1 gives "Attribute length", 0 gives "Unlimited" and 35 gives "35".
            return MaxLengthCode == DEFAULT_MAX_LENGTH_CODE
                ? ATTRIBUTE_LENGTH_NAME
                : MaxLengthCode == 0
                    ? "Unlimited"
                    : MaxLengthCode.ToString();
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            
            if (AttributePath != null)
            {
                var widgetName = this.Type(true);

                // Only string attributes with a limited length are checked. With a length of 200,
                // code 0 raises CE6510, code 250 raises CE6511, and codes 100 or -1 pass because
                // neither is greater than 200.
                if (AttributePath.Resolve(this).Type is StringAttributeType type && !type.HasUnlimitedLength)
                {
                    if (MaxLengthCode == 0)
                    {
                        problems
                            .AddError(ProblemDescriptions.CE6510__MAXIMUM_LENGTH_OF___TYPETEXT___UNLIMITED_BUT_ATTRIBUTE_LIMITED_TO_CHARACTERS(
                                widgetName, type.Length.ToString()))
                            .At(this);
                    }
                    else if (MaxLengthCode > type.Length)
                    {
                        problems
                            .AddError(ProblemDescriptions.CE6511__MAXIMUM_LENGTH_OF___TYPETEXT___BUT_ATTRIBUTE_LIMITED_TO_CHARACTERS(
                                widgetName, MaxLengthCode.ToString(), type.Length.ToString())).At(this);
                    }
                }
            }

            var textWidget = this as TextWidget;

            if (textWidget?.SourceTarget is {  } targetOfVariable)
            {
                // When the widget's source is a local page variable, there is no attribute to take
                // a length from, so Attribute mode is reported as an error.
                if (targetOfVariable.Source is { Source: PageVariableSource.LocalVariable } 
                    && textWidget.MaxLengthType == MaxLengthTypeEnum.Attribute)
                {
                    problems
                        .AddError(ProblemDescriptions.CE6553__MAXIMUM_LENGTH_OF_ATTRIBUTE_BUT_VARIABLE)
                        .At(this);
                }
            }
        }

        public override void MovePropertiesTo(AttributeWidget newWidget)
        {
            base.MovePropertiesTo(newWidget);

            if (newWidget is TextWidget text)
            {
                // The raw code is copied, so the target ends up in the same mode with the same
                // custom value.
                text.MaxLengthCode = MaxLengthCode;
                text.PlaceholderTemplate = PlaceholderTemplate;
            }
        }

        protected override void OnSetAttributePath()
        {
            // A custom limit survives a path change. Otherwise an attribute-of-variable source
            // selects Attribute mode, and any other source selects Unlimited.
            if (MaxLengthType != MaxLengthTypeEnum.Custom)
            {
                MaxLengthType = SourceTarget is AttributeOfVariable ? MaxLengthTypeEnum.Attribute : MaxLengthTypeEnum.Unlimited;
            }
        }

        protected TextWidget(IWidgetContainer container) : base(container)
        {
            // New widgets start in Attribute-length mode (-1) with auto focus off.
            _maxLengthCode = new UndoAware<Int32>(this, DEFAULT_MAX_LENGTH_CODE, false);
            _autoFocus = new UndoAware<Boolean>(this, DEFAULT_AUTO_FOCUS, false);
        }
    }
}
