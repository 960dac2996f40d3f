/*
 * Builds the modal editor for an enumeration document: a common group with the name, optional
 * remote-service details, export level and documentation, followed by a grid of the enumeration's
 * values with toolbar actions. The name is edited in a local copy and applied only through the
 * renamer in BeforeCommit, while documentation and export level are written straight to the
 * element. The constructor collects every project storage object of type IConditionsContainer
 * whose EnumId matches this enumeration. That list is shared with each value dialog, so adding or
 * deleting a value can add or strip conditions on those containers. InitGrid keeps the underlying
 * grid so FocusElement can later select a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Core.View.Enumerations
{
    public class EnumerationForm : DocumentModalForm<Enumeration>
    {
        /// <summary>
        /// Blank icon-sized bitmap, created once on first use and shared by all instances, so rows
        /// without an image still get an icon of the same size.
        /// </summary>
        private static readonly Lazy<Bitmap> emptyBmp = new Lazy<Bitmap>(() => new Bitmap(IconSize.Size16.ToSize(), PixelFormat.Format32bppRgba));
        private static readonly Image errorIcon = EtoIcons.Error;
        private readonly Enumeration enumeration;
        private readonly IDialogs dialogs;
        private readonly IDocumentViewManager documentViewManager;
        private readonly IUsageFinder usageFinder;
        private readonly IMxImageCache mxImageCache;
        private readonly IDialogManager dialogManager;
        private readonly IRenamer renamer;
        /// <summary>
        /// Snapshot taken once by ToList in the constructor, so containers added to the project
        /// while the form is open are not included.
        /// </summary>
        private readonly List<IConditionsContainer> conditionsContainers;
        private Grid<EnumerationValue> grdValues;
        /// <summary>
        /// Edited name, kept apart from the element until BeforeCommit renames it.
        /// </summary>
        private string name;

        /// <summary>
        /// Enumerations with a remote source get an "External" prefix, with the first letter of the
        /// base title lowercased.
        /// </summary>
        public override LocalizableString Title => this.Element.RemoteSource != null ? Localizations.I18n("External {0}", base.Title.LowerCaseFirst()) : base.Title;

        public EnumerationForm(Enumeration enumeration, IProject project, IDialogs dialogs, IDocumentViewManager documentViewManager, IUsageFinder usageFinder, IMxImageCache mxImageCache, IDialogManager dialogManager, IRenamer renamer)
          : base(enumeration)
        {
            this.enumeration = enumeration;
            this.dialogs = dialogs;
            this.documentViewManager = documentViewManager;
            this.usageFinder = usageFinder;
            this.mxImageCache = mxImageCache;
            this.dialogManager = dialogManager;
            this.renamer = renamer;
            this.name = enumeration.Name;
            // object.Equals is used so a null EnumId or Identifier compares without throwing.
            this.conditionsContainers = project.GetAllStorageObjects<IConditionsContainer>().Where(v => object.Equals(v.EnumId, this.enumeration.Identifier)).ToList<IConditionsContainer>();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            IGroup iGroup = grp.AddGroupBox("Common");
            iGroup.AddTextBox("Name", null, true).Get(() => this.name).Set(v => this.name = v).Editable(this.Editable);
            if (this.Element.RemoteSource != null)
            {
                ITable itable = iGroup.AddTable(0);
                itable.AddColumn(ColumnWidth.AutoExpand).AddTextBox("From service", null, true).Get(() => this.Element.RemoteSource.DocumentId?.ToString());
                itable.AddSpacing();
                // DocumentId is null-conditional, so a missing id passes null on to EditDocument.
                itable.AddColumn(ColumnWidth.SizeToContent).AddButton("&Show", () => documentViewManager.EditDocument(this.Element.RemoteSource.DocumentId?.ResolveAsDocument(this.Element)));
                // Detach is offered only when the remote source has no SchemaEnumeration.
                if (this.Element.RemoteSource.SchemaEnumeration == null)
                {
                    itable.AddSpacing();
                    itable.AddColumn(ColumnWidth.SizeToContent).AddButton("&Detach", new Action(this.Detach));
                }
                iGroup.AddTextBox("Original name", null, true).Get(() => this.Element.RemoteSource.OriginalName);
            }
            this.CollectExportLevelGroup(iGroup);
            iGroup.AddMultilineTextBox("Documentation", new int?(4), null, false, true).Get(() => enumeration.Documentation).Set(v => enumeration.Documentation = v).Editable(this.Editable).Resizable(false);
            IGroup outputElement = grp.AddGroupBox("Enumeration values");
            // The grid lists enumeration.Values directly, and InitGrid adds its toolbar and
            // columns.
            outputElement.AddGrid("Enumeration values", (Func<IEnumerable<EnumerationValue>>)(() => enumeration.Values), new Action<IEtoGridConfig<EnumerationValue>>(this.InitGrid), 250).Editable(this.Editable).Resizable(true);
        }

        private void CollectExportLevelGroup(IGroup grp)
        {
            // The export level selector is added only when the module's export level is
            // Restricted, and nothing is added otherwise.
            if (this.Element.GetModule().ModuleSettings.ExportLevel != ModuleExportLevel.Restricted)
                return;
            grp.AddRadioButtonsEnum<ExportLevel>("Export level", false, null, 0).Get(() => this.Element.ExportLevel).Set(v => this.Element.ExportLevel = v);
        }

        private void InitGrid(IEtoGridConfig<EnumerationValue> config)
        {
            // Kept so FocusElement can select a row. It stays null until the grid has been
            // configured.
            this.grdValues = config.GetUnderlyingGrid();
            config.AddToolNewButton(new Func<EnumerationValue>(this.AddEnumValue));
            config.AddToolEditButton(new Action<EnumerationValue>(this.EditEnumValue), new LocalizableString?(), (Image)null);
            config.AddToolDeleteButton(new Action<EnumerationValue>(this.DeleteEnumValue));
            config.AddToolSeparator();
            config.AddToolMoveUpButton(new Action<EnumerationValue>(this.enumeration.MoveEnumValueUp));
            config.AddToolMoveDownButton(new Action<EnumerationValue>(this.enumeration.MoveEnumValueDown));
            config.AddToolSeparator();
            // Enabled only for exactly one selected row, which is why FindUsages can take the
            // first item.
            config.AddToolCustomManyButton("Find usages", new Action<IList<EnumerationValue>>(this.FindUsages), EtoIcons.Find).Enabled(v => Result.Conditional(v.Count == 1, "please select a single value"));
            config.AddTextColumn("Caption", 40, e => e.Caption);
            config.AddTextColumn("Name", 40, e => e.Name);
            config.AddIconColumn("Image", 50, new Func<EnumerationValue, Image>(this.GetImage));
        }

        private EnumerationValue AddEnumValue()
        {
            // Stays null when the dialog is cancelled, so the grid receives no new row and the
            // enumeration is unchanged.
            EnumerationValue enumerationValue1 = (EnumerationValue)null;
            string code = this.Element.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
            // The value starts with an empty name and caption in the project's active language. It
            // is added to the enumeration only after the dialog returns true.
            EnumerationValue enumerationValue2 = new EnumerationValue(this.enumeration, "", "", code);
            EnumerationValueForm enumerationValueForm = new EnumerationValueForm(enumerationValue2, true, this.conditionsContainers, this.mxImageCache);
            if (this.dialogManager.ShowEtoDialog(enumerationValueForm))
            {
                this.enumeration.AddEnumValue(enumerationValue2);
                enumerationValue1 = enumerationValue2;
            }
            return enumerationValue1;
        }

        /// <summary>
        /// Edits the value in place, because the value dialog writes caption and name back in its
        /// OnOKPressed. The dialog result is ignored.
        /// </summary>
        private void EditEnumValue(EnumerationValue enumValue) => this.dialogManager.ShowEtoDialog(new EnumerationValueForm(enumValue, false, this.conditionsContainers, this.mxImageCache));

        private void DeleteEnumValue(EnumerationValue enumerationValue)
        {
            // After removal, every condition whose AttributeValue equals the value's name is
            // removed from each matching container.
            this.enumeration.RemoveEnumValue(enumerationValue);
            foreach (IConditionsContainer conditionsContainer in this.conditionsContainers)
                conditionsContainer.Conditions.RemoveAll(c => c.AttributeValue == enumerationValue.Name);
        }

        private void Detach()
        {
            if (!this.dialogs.AskQuestion((LocalizableString)"Do you want to detach this enumeration from the the service? That means that you can no longer use it for consuming that service."))
                return;
            // The remote source is cleared inside UndoManager.Do so the detach is recorded as an
            // undoable step.
            UndoManager.Do(this.Element, "detach from service", (Action)(() => this.Element.RemoteSource = (RemoteEnumerationSource)null));
        }

        private Image GetImage(EnumerationValue value)
        {
            // No image id gives the blank placeholder, and an id that does not resolve to an
            // MxImage gives the error icon.
            if (value.ImageId == (Identifier)null)
                return EnumerationForm.emptyBmp.Value;
            MxImage mxImage = value.ImageId.Resolve<MxImage>((IHasContext)value);
            return mxImage != null ? this.mxImageCache.GetImage(mxImage) : EnumerationForm.errorIcon;
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            // Only focus requests for an enumeration value are handled, and nothing happens if the
            // grid has not been built yet.
            if (!(focusInfo.Element is EnumerationValue element))
                return;
            Grid<EnumerationValue> grdValues = this.grdValues;
            if (grdValues == null)
                return;
            grdValues.SelectItem(element);
        }

        /// <summary>
        /// The trimmed edited name is passed to the renamer, and its boolean result is returned as
        /// the commit decision.
        /// </summary>
        public override bool BeforeCommit() => this.enumeration.Rename(this.renamer, default(ActionMode), this.name.Trim(), true);

        private void FindUsages(IList<EnumerationValue> enumerationValues) => this.usageFinder.FindUsages(enumerationValues.FirstOrDefault());
    }
}
