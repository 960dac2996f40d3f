/*
 * Base for buttons on a grid control bar. A button reaches the grid through the bar, uses the grid
 * as its variable scope, and is flagged when it acts on the selection in a grid that allows no
 * selection, unless it is the default button. For export, WriteTool writes the button's look and
 * visibility and WriteAction writes its grid function, both keyed by the same export ID.
 * Subclasses supply GridFunction and ButtonOperatesOnSelection and may add action elements.
 * Default status is not stored on the button; it is read from and written to the bar's
 * DefaultButton.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars {
    [ModelClass("Forms", "GridControlBarButton", SdkName = "Pages$GridControlBarButton")]
    public abstract class GridControlBarButton : ControlBarButton {
        public IGridControlBar Container => (IGridControlBar)base.Container;

        public bool IsDefaultButton {
            get { return Container.DefaultButton == this; }
            // Setting true makes this the bar's default and replaces any other default. Setting
            // false clears the default only when it is this button, so another button's default
            // status is left untouched.
            set {
                if (value) {
                    Container.DefaultButton = this;
                    return;
                }

                if (Container.DefaultButton == this)
                    Container.DefaultButton = null;
            }
        }

        [UIContainer]
        public IGrid UIContainer => Container.Container;

        public override IDocumentObject GetVariableScope() {
            return Container.Container;
        }

        public override void Check(IProblems problems) {
            base.Check(problems);

            // A default button is exempt. For example, a button that acts on the selection in a
            // grid with selection mode None gives CE0520 unless it is the default.
            if (Container.Container.SelectionMode == GridSelectionMode.None && ButtonOperatesOnSelection() && !IsDefaultButton)
                problems.AddError(ProblemDescriptions.CE0520__NONDEFAULT_BUTTON_THAT_OPERATES_ON_SELECTION_CANNOT_BE_USED_IF_SELECTION_MODE_OF_GRID_NO_SELECTION).At(this);
        }

        protected abstract string GridFunction { get; }

        protected abstract bool ButtonOperatesOnSelection();

        public void WriteTool(JsonWriter writer, IExportContext context) {
            writer.WriteStartObject();

            writer.WriteProperty("mxid", context.GetExportID(this));
            writer.WriteProperty("name", Name);
            writer.WritePropertyName("caption");
            context.WriteTranslatable(writer, languageCode => Caption.ConvertToExpression(languageCode).Write(writer, context));
            context.WriteTranslatableProperty("title", TooltipText, writer);
            Icon?.WriteProperties(writer);
            // Joins the button's classes with the class for its button style and minifies the
            // result; the property is written only when the result is not empty.
            writer.WritePropertyIfNotEmpty("cssClass", (this.GetAllClasses() + " " + ButtonStyleUtil.GetClass(ButtonStyle)).Minify());
            writer.WritePropertyIfNotEmpty("cssStyle", StyleUtil.PrepareInlineCssObject(this.GetStyle()));

            // A null result writes no visibleForRoles array; otherwise each role is written as its
            // string form.
            var visibleForRoles = ConditionallyVisibleUtil.GetConditionalVisibilityRoles(this);
            if (visibleForRoles != null) {
                writer.WriteStartArrayProperty("visibleForRoles");
                foreach (var role in visibleForRoles)
                    writer.WriteValue(role.ToString());
                writer.WriteEndArray();
            }

            if (NeedsNamedUser)
                writer.WriteProperty("namedUser", true);

            writer.WriteEndObject();
        }
        
        public void WriteAction(JsonWriter writer, IExportContext context) {
            writer.WriteStartObject();

            // Uses the same export ID that WriteTool writes as mxid, tying this action to its tool
            // entry.
            writer.WriteProperty("keyValue", context.GetExportID(this));
            writer.WriteProperty("gridFunction", GridFunction);

            WriteActionElements(writer, context);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Called inside the action object after keyValue and gridFunction, so subclasses add their
        /// properties to that same object.
        /// </summary>
        protected virtual void WriteActionElements(JsonWriter writer, IExportContext context) { }

        protected GridControlBarButton(IControlBar container) : base(container) { }

        /// <summary>
        /// With init, the caption starts with the given English and Dutch texts.
        /// </summary>
        protected GridControlBarButton(IControlBar container, string englishCaption, string dutchCaption, bool init)
            : base(container, englishCaption, dutchCaption, init) { }

        /// <summary>
        /// The caption a new button starts with, in English and Dutch.
        /// </summary>
        protected void InitCaption(string englishCaption, string dutchCaption) {
            // Sets only the en_US and nl_NL texts; any other language keeps whatever the caption
            // already holds.
            Caption.Set("en_US", englishCaption);
            Caption.Set("nl_NL", dutchCaption);
        }

        public override string GetHelpPageName() => "control-bar";

        #region SDK

        /// <summary>
        /// Built from the runtime type, so each subclass gets its own name; for example, a subclass
        /// named FooButton gives Pages$FooButton.
        /// </summary>
        protected virtual string GetSdkTypeName() {
            return "Pages$" + GetType().Name;
        }

        /// <summary>
        /// Writes the name, class and style that every grid control bar button has; overrides can
        /// add more properties.
        /// </summary>
        protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic) {
            writer.WriteProperty("name", Name);
            writer.WriteProperty("class", Class);
            writer.WriteProperty("style", Style);
        }

        #endregion
    }
}
