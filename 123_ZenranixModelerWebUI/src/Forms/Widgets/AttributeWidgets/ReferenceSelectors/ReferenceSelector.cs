/*
 * Defines the single-reference selector widget model and a one-time project conversion. The widget
 * holds a required flag with its message, a render mode that defaults to drop-down, go-to page
 * settings and formatting. It validates itself, collects its texts and usages, and writes client
 * JSON. Properties marked legacyModelCompat keep settings read from older models. The conversion
 * moves those settings and the old base properties onto a SelectorDatabaseSource or
 * SelectorMicroflowSource for every ReferenceSelector and InputReferenceSetSelector in the
 * project.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    [ModelClass("Forms", "ReferenceSelector")]
    [UINameAttribute("Reference selector")]
    public class ReferenceSelector : SelectorBase
    {
        /// <summary>
        /// Matches the render mode the constructor sets initially.
        /// </summary>
        public const ReferenceSelectorRenderModeType DEFAULT_RENDER_MODE = ReferenceSelectorRenderModeType.DropDown;

        /// <summary>
        /// The required flag and render mode are wrapped in UndoAware and written through
        /// UndoManager.PropDo in their setters. The other fields are assigned directly.
        /// </summary>
        readonly UndoAware<bool> _required;
        private Text requiredMessageText;
        readonly UndoAware<ReferenceSelectorRenderModeType> _renderMode;
        private PageSettings gotoPageSettings;
        private FormattingInfo formattingInfo;
        /// <summary>
        /// These legacy fields hold data from older models. In the code shown, only the conversion
        /// below reads them, to move them onto a selector source.
        /// </summary>
        private MicroflowSettings oldDataSourceMicroflowSettings;
        private bool oldApplyContext;
        private bool oldRemoveAllFromContext;
        private readonly List<EntityIdentifier> oldRemoveFromContextIds;

        public ReferenceSelector(IWidgetContainer container)
            : base(container)
        {
            // Each owned object gets this widget as its owner. Required starts false, the mode
            // starts as drop-down, and the remove-from-context list starts empty.
            _required = new UndoAware<bool>(this, false);
            this.requiredMessageText = new Text(this);
            _renderMode = new UndoAware<ReferenceSelectorRenderModeType>(this, ReferenceSelectorRenderModeType.DropDown);
            this.gotoPageSettings = new PageSettings(this);
            this.formattingInfo = new FormattingInfo(this);
            this.oldDataSourceMicroflowSettings = new MicroflowSettings(this);
            this.oldApplyContext = false;
            this.oldRemoveAllFromContext = false;
            this.oldRemoveFromContextIds = new List<EntityIdentifier>();
        }

        public override bool UseFormToSelect
        {
            // Choosing a select page also switches the mode to Form, through the handler added in
            // SelectPageConfig.
            get { return RenderMode == ReferenceSelectorRenderModeType.Form; }
        }

        [ModelProperty("Required")]
        public bool Required
        {
            get { return _required.Value; }
            // The string passed to PropDo is the label under which this change is recorded.
            set { UndoManager.PropDo(this, "required", () => _required.Value = value); }
        }

        [ModelProperty("RequiredMessage")]
        public Text RequiredMessageText
        {
            get { return requiredMessageText; }
            internal set { requiredMessageText = value; }
        }

        /// <summary>
        /// A string view over the Text object's CurrentText. Only the setter goes through the undo
        /// manager; replacing the Text object itself is internal.
        /// </summary>
        public string RequiredMessage
        {
            get { return requiredMessageText.CurrentText; }
            set { UndoManager.PropDo(this, "required message", () => requiredMessageText.CurrentText = value); }
        }

        [ModelProperty("RenderMode")]
        public ReferenceSelectorRenderModeType RenderMode
        {
            get { return _renderMode.Value; }
            set { UndoManager.PropDo(this, "select using", () => _renderMode.Value = value); }
        }

        [ModelProperty("DataSourceMicroflowSettings", legacyModelCompat: true)]
        public MicroflowSettings OldDataSourceMicroflowSettings
        {
            get { return oldDataSourceMicroflowSettings; }
            internal set { oldDataSourceMicroflowSettings = value; }
        }

        [ModelProperty("ApplyContext", legacyModelCompat: true)]
        public bool OldApplyContext
        {
            get { return oldApplyContext; }
            set { oldApplyContext = value; }
        }

        [ModelProperty("RemoveAllFromContext", legacyModelCompat: true)]
        public bool OldRemoveAllFromContext
        {
            get { return oldRemoveAllFromContext; }
            set { oldRemoveAllFromContext = value; }
        }

        /// <summary>
        /// There is no setter, so the conversion copies the items out and clears this same list in
        /// place.
        /// </summary>
        [ModelProperty("RemoveFromContextIds", legacyModelCompat: true)]
        public IList<EntityIdentifier> OldRemoveFromContextIds
        {
            get { return oldRemoveFromContextIds; }
        }

        [ModelProperty("GotoFormSettings")]
        public PageSettings GotoPageSettings
        {
            get { return gotoPageSettings; }
            internal set { gotoPageSettings = value; }
        }

        [ModelProperty("FormattingInfo")]
        internal FormattingInfo FormattingInfo
        {
            get { return formattingInfo; }
            set { formattingInfo = value; }
        }

        public override string GetNamePrefix()
        {
            return "referenceSelector";
        }

        public override void CollectTexts(TextOccurrences occurrences)
        {
            base.CollectTexts(occurrences);
            // The required message is registered as a translatable occurrence along with the base
            // texts.
            occurrences.AddOccurrence(this, this.requiredMessageText);
        }

        public override void CollectUsages(UsagesInfo usages)
        {
            base.CollectUsages(usages);

            // The go-to page usage is recorded with GotoPageConfig, so the go-to rules apply
            // rather than the select-page rules.
            GotoPageSettings.CollectUsages(usages, this.GotoPageConfig);
        }

        /// <summary>
        /// The warnings keep the message consistent with the flag. Required with an empty message
        /// warns, and a message set while not required warns too. A microflow source is an error
        /// unless the mode is DropDown; for example, a microflow source with Form mode reports an
        /// error at the "Microflow" property.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);
            if (Required)
                this.requiredMessageText.WarningIfEmpty(problems, this, "Required message", "Empty required message while required is true");
            else
                this.requiredMessageText.WarningIfNotEmpty(problems, this, "Required message", "Required message is set even though required is set to false");

            GotoPageSettings.Check(problems, this.GotoPageConfig);

            if (SelectorSource is SelectorMicroflowSource && RenderMode != ReferenceSelectorRenderModeType.DropDown)
                problems.LegacyAddError("Microflow can only be used if the selection is made using a drop-down.")
                    .AtProperty(this, "Microflow");

            this.formattingInfo.Check(problems);
        }

        public override IAttributePathConfig GetAttributePathConfig()
        {
            return new DataSourceConfig(this);
        }

        private class DataSourceConfig : DataSourceConfig<ReferenceSelector>
        {
            public DataSourceConfig(ReferenceSelector container)
                : base(container) { }

            /// <summary>
            /// Mirrors the input reference set version but demands a plain Reference. A
            /// non-persistable far-side entity is allowed only when the selectable objects come
            /// from a SelectorMicroflowSource. With a database source, the check fails and the
            /// message suggests switching to a microflow.
            /// </summary>
            public override Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                return base.IsValidAssociation(context, path, association)
                    .And(() => Result.Conditional(
                        association.Type == AssociationType.Reference,
                        string.Format("{0} must be a reference (not a reference set).", Description.TypeAndName(association, false, true))))
                    .And(() =>
                    {
                        var entity = association.OtherSide(path.EndPointId.ApplyResolve(context));
                        return Result.Conditional(
                            entity.Persistable || (container.SelectorSource is SelectorMicroflowSource),
                            string.Format("Cannot use {0} here because it is not persistable. Use a microflow data source for the selectable objects to use a non-persistable entity here.", Description.TypeAndName(entity, true, true)));
                    });
            }
        }


        protected override string GetClientWidgetType()
        {
            return "mxui.widget.ReferenceSelector";
        }

        /// <summary>
        /// When Required is false, neither "required" nor "requiredMsg" is written. The flag is
        /// written as the string "true", and the message is taken in the export language. The go-to
        /// page object under "gotoForm" and the formatting properties are written in every case.
        /// Formatting uses this widget's resolved attribute path.
        /// </summary>
        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);
            if (Required)
            {
                writer.WriteProperty("required", "true");
                writer.WriteProperty("requiredMsg", RequiredMessageText.Get(context.LanguageCode));
            }
            GotoPageSettings.WritePropertiesObject(writer, context.LanguageCode, "gotoForm", this.GotoPageConfig);

            this.formattingInfo.WriteProperties(writer, this.AttributePath.Resolve(this), context.LanguageCode);
        }

        /// <summary>
        /// It will always sort on the select attribute as on the entity dropdown is no sorting possible.
        /// </summary>
        internal override DomainModels.Paths.AttributePath GetDefaultSortAttributePath()
        {
            // Builds a new path from only the attribute id of the widget's own attribute path.
            return new AttributePath(AttributePath.AttributeId);
        }

        public override PageSettingsConfig SelectPageConfig
        {
            get
            {
                // Each read takes the base config and combines an extra OnPageSet handler with it.
                // Setting a select page then flips RenderMode to Form, so UseFormToSelect becomes
                // true.
                PageSettingsConfig pageSettingsConfig = base.SelectPageConfig;
                pageSettingsConfig.OnPageSet = pageSettingsConfig.OnPageSet + (p => RenderMode = ReferenceSelectorRenderModeType.Form);
                return pageSettingsConfig;
            }
        }

        protected override GridSelectionMode SelectionModeForGeneratedGrids
        {
            // Single because a reference holds one object.
            get { return GridSelectionMode.Single; }
        }

        public override PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
        {
            // This is a reference comparison. Only the exact GotoPageSettings instance gets the
            // go-to config, and any other settings, such as the select page, fall back to the
            // base.
            return settings == GotoPageSettings ? GotoPageConfig : base.GetPageSettingsConfig(settings);
        }

        public PageSettingsConfig GotoPageConfig
        {
            get
            {
                // A fresh config is built on each read. The go-to page is optional, page security
                // is not enforced, and the page must accept an argument. The context entity is the
                // last step entity of the attribute path.
                return new PageSettingsConfig("Go-to page")
                {
                    IsPageRequired = false,
                    EnforcePageSecurity = false,
                    ContextEntity = AttributePath.Apply(ap => ap.GetLastStepEntity(this)),
                    MustAcceptArgument = true
                };
            }
        }

        public override string GetHelpPageName()
        {
            return "Reference+Selector";
        }
    }

    /// <summary>
    /// One-time conversion that moves each selector's old inline selectable-object settings into a
    /// selector source object.
    /// </summary>
    internal class IntroduceSelectableObjectsSourceConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "IntroduceSelectableObjectsSourceConversion"; }
        }

        public override void Convert(IProject project)
        {
            // Input reference set selectors are handled first, then reference selectors. Each
            // widget is converted on its own.
            foreach (InputReferenceSetSelector widget in project.GetAllStorageObjects<InputReferenceSetSelector>())
            {
                ConvertInputReferenceSetSelector(widget);
            }
            foreach (ReferenceSelector widget in project.GetAllStorageObjects<ReferenceSelector>())
            {
                ConvertReferenceSelector(widget);
            }
        }

        /// <summary>
        /// Always creates a database source. The XPath constraint is moved and the old value
        /// nulled, and the constrained-by paths are copied before the old list is cleared. FixIDs
        /// is then called on the widget.
        /// </summary>
        private void ConvertInputReferenceSetSelector(InputReferenceSetSelector widget)
        {
            SelectorDatabaseSource databaseSource = new SelectorDatabaseSource(widget);
            widget.SelectorSource = databaseSource;

            databaseSource.XPathConstraint = widget.OldXPathConstraint;
            widget.OldXPathConstraint = null;

            foreach (var constrainedByPath in widget.OldConstrainedBy)
            {
                databaseSource.ConstrainedByPaths.Add(constrainedByPath);
            }
            widget.OldConstrainedBy.Clear();

            FixIDs(widget);
        }

        private void ConvertReferenceSelector(ReferenceSelector widget)
        {
            // Remove selection page for dropdown render modus.
            if (widget.RenderMode == ReferenceSelectorRenderModeType.DropDown)
                widget.SelectPageSettings.Clear();

            // Move old object data source microflow to database source microflow or source microflow data source.
            if (widget.OldDataSourceMicroflowSettings.MicroflowId != null)
            {
                // A set microflow id decides this branch. Only the microflow settings move here;
                // the old XPath, constrained-by, sort and context data are not copied in this
                // branch.
                SelectorMicroflowSource microflowSource = new SelectorMicroflowSource(widget);
                widget.SelectorSource = microflowSource;
                // The existing settings object is handed to the source, and then the widget's old
                // reference is set to null.
                microflowSource.DataSourceMicroflowSettings = widget.OldDataSourceMicroflowSettings;
                widget.OldDataSourceMicroflowSettings = null;
            }
            else
            {
                // Database branch: it moves the XPath constraint, constrained-by paths, sort
                // items, context flags and remove-from-context ids.
                SelectorDatabaseSource databaseSource = new SelectorDatabaseSource(widget);
                widget.SelectorSource = databaseSource;

                databaseSource.XPathConstraint = widget.OldXPathConstraint;
                widget.OldXPathConstraint = null;

                foreach (var constrainedByPath in widget.OldConstrainedBy)
                {
                    databaseSource.ConstrainedByPaths.Add(constrainedByPath);
                }
                widget.OldConstrainedBy.Clear();

                // Items are added one by one to the source's sort bar, and the old sort bar is
                // cleared afterwards.
                foreach (var sortItem in widget.OldSortBar.SortItems)
                {
                    databaseSource.SortBar.AddSortItem(sortItem);
                }
                widget.OldSortBar.Clear();

                // These booleans are copied, but the old values on the widget are left as they
                // were.
                databaseSource.ApplyContext = widget.OldApplyContext;
                databaseSource.RemoveAllFromContext = widget.OldRemoveAllFromContext;

                foreach (var removeFromContextId in widget.OldRemoveFromContextIds)
                {
                    databaseSource.RemoveFromContextIds.Add(removeFromContextId);
                }
                widget.OldRemoveFromContextIds.Clear();
            }
            // FixIDs runs after either branch.
            FixIDs(widget);
        }
    }
}
