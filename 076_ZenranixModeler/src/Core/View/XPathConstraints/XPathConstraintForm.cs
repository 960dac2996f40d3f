/*
 * A dialog for editing or viewing an XPath constraint through one of several editor providers, and
 * for sending analytics events about its use. The constructor picks the starting editor and sends
 * an open event. CollectControls shows an editor choice when there is more than one provider,
 * reports a switch when the editor has changed since the last build, and hands the getter and
 * setter to the provider of the chosen editor. OK and Cancel each send a closed event before the
 * base handling runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.XPathConstraints.Model;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;


namespace Zenranix.Modeler.Core.View.XPathConstraints
{
    public class XPathConstraintForm : DefaultFormSpec
    {
        private IAnalyticsEventManager analyticsEventManager;
        private readonly IXPathConstraintContext context;
        private readonly Func<XPathConstraint> getter;
        private readonly Action<XPathConstraint> setter;
        private readonly Action<IGroup, IXPathConstraintContext> collectHintBoxForTextBasedEditor;
        private readonly Action<IGroup> collectAppendButtonsForTextBasedEditor;
        /// <summary>
        /// Resolved once and shared by every form: the enabled providers, ordered by ascending
        /// Weight.
        /// </summary>
        private static readonly Lazy<ICollection<IXPathEditorProvider>> lazyEditorProviders = new(() =>
                ServiceLocator.ObsoleteResolveAll<IXPathEditorProvider>().Where(p => p.Enabled).OrderBy(p => p.Weight).ToArray());

        /// <summary>
        /// The editor at the last CollectControls call, compared with complexity to detect a switch
        /// between rebuilds.
        /// </summary>
        private XPathComplexity lastComplexity;
        private XPathComplexity complexity;
        private readonly bool isEditable;
        public override int Width => 800;

        public XPathConstraintForm(LocalizableString formTitle, IXPathConstraintContext context, Func<XPathConstraint> getter, Action<XPathConstraint> setter, Action<IGroup, IXPathConstraintContext> collectHintBoxForTextBasedEditor = null, Action<IGroup> collectAppendButtonsForTextBasedEditor = null, bool isEditable = true)
        {
            this.context = context;
            this.getter = getter;
            this.setter = setter;
            this.collectHintBoxForTextBasedEditor = collectHintBoxForTextBasedEditor;
            this.collectAppendButtonsForTextBasedEditor = collectAppendButtonsForTextBasedEditor;
            this.isEditable = isEditable;
            Title = formTitle;

            var settingsManager = ServiceLocator.ObsoleteResolve<IModelerSettingsManager>();
            analyticsEventManager = ServiceLocator.ObsoleteResolve<IAnalyticsEventManager>();
            // Starts in the builder only when a builder provider exists and the setting turns it
            // on by default; otherwise it starts in the expression editor.
            complexity = lazyEditorProviders.Value.Any(p => p.Complexity == XPathComplexity.Builder) && settingsManager.Settings.EnableDataFiltersDefault ? XPathComplexity.Builder : XPathComplexity.XPathExpression;
            lastComplexity = complexity;
            // The reported length is that of the constraint's string form, or 0 when there is no
            // constraint.
            var analyticsModel = new DataFiltersOpenDialogAnalyticsModel(complexity.ToString(), getter() == null ? 0 : getter().ToString().Length, context.GetParentDataSource().ID.ToString());

            analyticsEventManager.SendEvent(() => new DataFiltersAnalyticsEvent("DF_OPEN_DIALOG", ConvertModelToDictionary(analyticsModel)));
        }


        public override string Title { get; }

        public override string HelpPageName => "xpath-constraints";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var editorProviders = lazyEditorProviders.Value;
            // With a single provider, no editor choice is shown.
            if (editorProviders.Count > 1)
            {
                var table1 = grp.AddTable();
                // Without an entity the row is labelled "Editor"; with one it reads "Filter
                // objects of" followed by the entity name in bold.
                if (context.Entity == null)
                {
                    table1.AddColumn(ColumnWidth.ControlMargin).AddLabel("Editor");
                    table1.AddColumn(ColumnWidth.AutoExpand);
                }
                else
                {
                    var table2 = table1.AddColumn(ColumnWidth.AutoExpand).AddTable();
                    table2.AddColumn(ColumnWidth.SizeToContent).AddLabel(Localizations.I18n("Filter objects of ")).DefaultControlHeight();
                    table2.AddColumn(ColumnWidth.AutoExpand).AddLabel(context.Entity.Name).BoldFontStyle().DefaultControlHeight();
                    table1.AddColumn(ColumnWidth.Spacing);
                }
                table1.AddColumn(ColumnWidth.SizeToContent)
                    .AddRadioButtons("Editor", editorProviders.Select(p => p.Complexity), GetUIName, false).Get(() => complexity).Set(v => complexity = v)
                    .ShowLabel(false);
            }

            // A rebuild after the editor has changed sends one switch event and then records the
            // new editor, so later rebuilds don't repeat the event.
            if (lastComplexity != complexity)
            {
                var analyticsModel = new DataFiltersEditorSwitchedAnalyticsModel(complexity.ToString(), getter() == null ? 0 : getter().ToString().Length, context.GetParentDataSource().ID.ToString());

                analyticsEventManager.SendEvent(() => new DataFiltersAnalyticsEvent("DF_EDITOR_SWITCHED", ConvertModelToDictionary(analyticsModel)));
                lastComplexity = complexity;
            }
            // The provider gets a callback that sets the editor and rebuilds the form, which runs
            // this method again. If no provider matches, no editor controls are added.
            editorProviders.FirstOrDefault(p => p.Complexity == complexity)?.CollectControls(grp, context, getter, setter, isEditable, v => { complexity = v; uiForm.RebuildContents(); }, collectHintBoxForTextBasedEditor, collectAppendButtonsForTextBasedEditor);
        }

        public override void OnClosed()
        {
            // Disposes every provider that implements IDisposable.
            lazyEditorProviders.Value.OfType<IDisposable>().ForEach(d => d.Dispose());
            base.OnClosed();
        }

        public override bool OnOKPressed()
        {
            // The length is read when OK is pressed, through the same getter the editor's setter
            // pairs with.
            var analyticsModel = new DataFiltersDialogClosedAnalyticsModel("Saved", complexity.ToString(), getter() == null ? 0 : getter().ToString().Length, context.GetParentDataSource().ID.ToString());

            analyticsEventManager.SendEvent(() => new DataFiltersAnalyticsEvent("DF_DIALOG_CLOSED", ConvertModelToDictionary(analyticsModel)));
            return base.OnOKPressed();
        }

        public override void OnCancelPressed()
        {
            var analyticsModel = new DataFiltersDialogClosedAnalyticsModel("Canceled", complexity.ToString(), getter() == null ? 0 : getter().ToString().Length, context.GetParentDataSource().ID.ToString());

            analyticsEventManager.SendEvent(() => new DataFiltersAnalyticsEvent("DF_DIALOG_CLOSED", ConvertModelToDictionary(analyticsModel)));
            base.OnCancelPressed();
        }

        /// <summary>
        /// Any value other than Builder is shown as "XPath expression".
        /// </summary>
        private static string GetUIName(XPathComplexity complexityChoice)
        {
            switch (complexityChoice)
            {
                case XPathComplexity.Builder:
                    return Localizations.I18n("Builder");
                default:
                    return Localizations.I18n("XPath expression");
            }
        }

        /// <summary>
        /// Round-trips the model through JSON to get a map from its serialized property names to
        /// their values as strings.
        /// </summary>
        private Dictionary<string, string> ConvertModelToDictionary(object model)
        {
            // Serialize the object to JSON
            var json = JsonConvert.SerializeObject(model);

            // Deserialize it to a Dictionary<string, string>
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
        }
    }
}
