/*
 * Holds modeler conventions for a project as one settings part: the lowercase microflow variable
 * flag, the default sequence flow line type, the default association storage, and a list of
 * default background colors per action activity type. Each of these is an undo-aware value owned
 * by the part. Check compares color entries by the title-cased description of their resolved type,
 * not by the raw type string, and reports one error listing all duplicates. The file also declares
 * a provider that creates this part, two hidden command-line options that take no value, and a
 * property path step renderer that renders no text for color entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "ConventionSettings", SdkName = "Settings$ModelerSettings")]
    public sealed class ModelerProjectSettings : ProjectSettingsPart, IModelerProjectSettings
    {
        public const bool DEFAULT_LOWER_CASE_MICROFLOW_VARIABLES = false;
        public const FlowLineType DEFAULT_DEFAULT_SEQUENCE_FLOW_LINE_TYPE = FlowLineType.BezierCurve;
        public const AssociationStorage DEFAULT_DEFAULT_ASSOCIATION_STORAGE = AssociationStorage.Table;

        private readonly UndoAware<bool> _lowerCaseMicroflowVariables;
        private readonly UndoAwareList<ActionActivityDefaultColor> actionActivityDefaultColors;

        private readonly UndoAware<FlowLineType> _defaultSequenceFlowLineType;
        private readonly UndoAware<AssociationStorage> _defaultAssociationStorage;

        [ModelProperty(nameof(LowerCaseMicroflowVariables), RetentionType.Default, SdkName = "lowerCaseMicroflowVariables")]
        public bool LowerCaseMicroflowVariables
        {
            get { return this._lowerCaseMicroflowVariables.Value; }
            set { this._lowerCaseMicroflowVariables.Value = value; }
        }

        [ModelProperty(nameof(ActionActivityDefaultColors), RetentionType.Default, SdkName = "actionActivityDefaultColors", Mergeable = true)]
        public IList<ActionActivityDefaultColor> ActionActivityDefaultColors => actionActivityDefaultColors;

        [ModelProperty(nameof(DefaultSequenceFlowLineType), RetentionType.Default, SdkName = "defaultSequenceFlowLineType")]
        public FlowLineType DefaultSequenceFlowLineType
        {
            get => this._defaultSequenceFlowLineType.Value;
            set => this._defaultSequenceFlowLineType.Value = value;
        }

        [ModelProperty(nameof(DefaultAssociationStorage), RetentionType.Default, SdkName = "defaultAssociationStorage")]
        public AssociationStorage DefaultAssociationStorage
        {
            get => this._defaultAssociationStorage.Value;
            set => this._defaultAssociationStorage.Value = value;
        }

        public static string GetActionDescription(ActionActivityDefaultColor a)
        {
            // Resolves the stored type string through TypeCache, takes that type's description and
            // title-cases it. Check groups entries by the resulting string.
            return StringUtil.TitleCase(Description.Type(Storage.Database.TypeCache.GetCachedType(a.ActionActivityType).Type));
        }

        public void Check(IProblems problems)
        {
            // Two entries naming the same action type get the same description and so count as
            // duplicates. All duplicate descriptions go into a single error, joined with ", ".
            var duplicates = this.actionActivityDefaultColors.Duplicates(a => GetActionDescription(a)).ToList();
            if (duplicates.Any())
            {
                problems.AddError(ProblemDescriptions.CE3947__PROJECT_SETTINGS_HAVE_DUPLICATE_DEFAULT_ACTION_COLORS(string.Join(", ", duplicates))).At(this);
            }
        }

        public ModelerProjectSettings(IProjectSettings container) : base(container)
        {
            this._lowerCaseMicroflowVariables = new UndoAware<bool>(this, DEFAULT_LOWER_CASE_MICROFLOW_VARIABLES);
            // The color list starts empty, while the other settings start at their DEFAULT_
            // constants.
            this.actionActivityDefaultColors = new UndoAwareList<ActionActivityDefaultColor>(this);
            this._defaultSequenceFlowLineType = new UndoAware<FlowLineType>(this, DEFAULT_DEFAULT_SEQUENCE_FLOW_LINE_TYPE);
            this._defaultAssociationStorage = new UndoAware<AssociationStorage>(this, DEFAULT_DEFAULT_ASSOCIATION_STORAGE);
        }
    }

    [Service]
    internal class ModelerProjectSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new ModelerProjectSettings(container);
        }
    }

    [Service]
    public class DojoClientOption : IOptionDefinition
    {
        public string Name => $"dojo-web-client";
        public string Description => $"Deploy the dojo client version";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }

    [Service]
    public class ModernWebClientOption : IOptionDefinition
    {
        public string Name => $"modern-web-client";
        public string Description => $"Deploy the modern web client version";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }

    [UIName("Default color")]
    [ModelClass("Settings", "ActionActivityDefaultColor", SdkName = "Settings$ActionActivityDefaultColor")]
    public sealed class ActionActivityDefaultColor : DocumentObject<ModelerProjectSettings>, IDescribable
    {
        public const string DEFAULT_ACTION_ACTIVITY_TYPE = "";
        public const ActionActivityColor DEFAULT_BACKGROUND_COLOR = ActionActivityColor.LightBlue;

        private readonly UndoAware<string> _actionActivityType;
        [ModelProperty(nameof(ActionActivityType), RetentionType.Default, SdkName = "actionActivityType")]
        public string ActionActivityType
        {
            get { return this._actionActivityType.Value; }
            set { this._actionActivityType.Value = value; }
        }

        private readonly UndoAware<ActionActivityColor> _backgroundColor;
        [ModelProperty(nameof(BackgroundColor), RetentionType.Default, SdkName = "backgroundColor")]
        public ActionActivityColor BackgroundColor
        {
            get { return this._backgroundColor.Value; }
            set { this._backgroundColor.Value = value; }
        }

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            // Starts from the description of this object's own type. The Detailed level and every
            // level ordered above it append the action type.
            var localizableString = LocalizableDescription.Type(GetType());
            if (descriptionType == DescriptionType.Detailed)
            {
                localizableString.Concat($" '{BackgroundColor.GetLocalizedCaption().DeCamelCase(false)}'");
            }

            // Uses enum order, so the Detailed level also gets the type suffix.
            if (descriptionType >= DescriptionType.Detailed)
            {
                // Resolves the type string through the same TypeCache lookup that
                // GetActionDescription uses.
                var type = Database.TypeCache.GetCachedType(ActionActivityType).Type;
                return localizableString.Concat(Localizations.I18n(" for '{0}'", LocalizableDescription.Type(type)));
            }
            return localizableString;
        }

        /// <summary>
        /// A new entry always starts with the LightBlue background, whatever its action type.
        /// </summary>
        public ActionActivityDefaultColor(ModelerProjectSettings container, string actionActivityType) : base(container)
        {
            this._actionActivityType = new UndoAware<string>(this, actionActivityType);
            this._backgroundColor = new UndoAware<ActionActivityColor>(this, DEFAULT_BACKGROUND_COLOR);
        }

        /// <summary>
        /// Used when no type is given, and the type string stays at the empty
        /// DEFAULT_ACTION_ACTIVITY_TYPE until it is set.
        /// </summary>
        [UsedImplicitly]
        private ActionActivityDefaultColor(ModelerProjectSettings container) : this(container, DEFAULT_ACTION_ACTIVITY_TYPE)
        {
        }
    }

    [Service]
    public class ActionActivityDefaultColorPropertyPathStepRenderer : IPropertyPathStepRenderer
    {
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            // Applies to every step on this type, whatever the property name or the next step's
            // type.
            return type == typeof(ActionActivityDefaultColor);
        }

        public Option<string> Render(IPropertyPathStep a)
        {
            // Gives no text for any step of a color entry.
            return Option.None;
        }
    }
}
