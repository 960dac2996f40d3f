/*
 * Holds a caption that is either static (a translatable Text) or dynamic, as the base class
 * decides, and supplies the property form that edits its static text. The constructor fills Value
 * with a new Text. Translation collection and ToString both look at the static Text only while the
 * value is not dynamic. ClearValue empties the Text by deleting each of its languages.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Texts;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;

    [ModelClass("Forms", "StaticOrDynamicText")]
    public class StaticOrDynamicText : StaticOrDynamic<Text>, IHasTexts
    {
        public StaticOrDynamicText(IAttributePathContextProvider container, string englishCaption, string dutchCaption, bool init = true)
            : base(container)
        {
            // With init false the Text gets no captions; the protected constructor uses this,
            // passing empty captions.
            UndoManager.JustDo(this, () => this.Value = init ? new Text(this, englishCaption, dutchCaption) : new Text(this));
        }

        [UsedImplicitly]
        protected StaticOrDynamicText(IAttributePathContextProvider container)
            : this(container, "", "", false)
        {
        }

        public void CollectTexts(TextOccurrences occurrences)
        {
            // Dynamic values are skipped, so only static captions are reported as text
            // occurrences.
            if (!this.IsDynamic) occurrences.AddOccurrence(this, this.Value);
        }

        public override string ToString()
        {
            return this.IsDynamic ? base.ToString() : this.Value.CurrentText;
        }

        protected override void ClearValue()
        {
            // Every translation goes.
            foreach (var languageCode in this.Value.Items.Select(t => t.LanguageCode).Distinct().ToList())
                this.Value.Delete(languageCode);
        }
    }

    internal class StaticOrDynamicTextForm : StaticOrDynamicForm<Text>
    {
        public StaticOrDynamicTextForm(StaticOrDynamic<Text> staticOrDynamic)
            : base(staticOrDynamic)
        {
        }

        protected override void CollectValueControls(IGroup grp, string propertyName)
        {
            // The textbox reads and writes CurrentText of the wrapped value. Its label is hidden
            // and its margin indented.
            grp.AddTextBox(propertyName + " value")
                .Get(() => this.staticOrDynamic.Value.CurrentText)
                .Set(v => this.staticOrDynamic.Value.CurrentText = v)
                .ShowLabel(false)
                .IndentControlMargin();
        }
    }
}
