/*
 * Holds a layout document's model data, with each property kept in an UndoAware wrapper created
 * for this layout. The root widget and the optional master layout call are owned children, and
 * their setters point the child's Container back at the layout. Top-level widget lists, child
 * removal and child replacement dispatch between the layout's own widget and the arguments of its
 * LayoutCall. Check adds one rule of its own: a main placeholder id must name a placeholder of
 * this layout. The Old properties are persisted values without an SdkName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    /// <summary>
    /// A layout: the frame pages are placed in. Its widget tree holds placeholders that the pages
    /// fill; it may itself call a master layout.
    /// </summary>
    [ModelClass("Forms", "Layout", SdkName = "Pages$Layout")]
    public sealed class Layout : FormBase, ILayout
    {
        private readonly UndoAware<Widget> _widget;
        private readonly UndoAware<LayoutCall> _layoutCall;
        private readonly UndoAware<LayoutType> _layoutType;
        private readonly UndoAware<PlaceholderIdentifier> _mainPlaceholderId;
        private readonly UndoAware<PlaceholderIdentifier> _acceptButtonPlaceholderId;
        private readonly UndoAware<PlaceholderIdentifier> _cancelButtonPlaceholderId;
        private readonly UndoAware<bool> _useMainPlaceholderForPopups;
        private readonly UndoAware<Navigation.DeviceType> _oldDeviceType;
        private readonly UndoAware<string> _oldMainPlaceholderName;
        private readonly UndoAware<string> _oldAcceptPlaceholderName;
        private readonly UndoAware<string> _oldCancelPlaceholderName;

        // The storage makes a stored layout from its folder alone, as it does the other documents; the
        // name and the rest are read in after.
        private Layout(IFolder container) : this(container, "")
        {
        }

        /// <summary>
        /// Defaults: no widget, no master call, Responsive type, no placeholder ids, popups not
        /// using the main placeholder, and empty old names.
        /// </summary>
        public Layout(IFolder container, string name) : base(container, name)
        {
            _widget = new UndoAware<Widget>(this, null);
            _layoutCall = new UndoAware<LayoutCall>(this, null);
            _layoutType = new UndoAware<LayoutType>(this, LayoutType.Responsive);
            _mainPlaceholderId = new UndoAware<PlaceholderIdentifier>(this, null);
            _acceptButtonPlaceholderId = new UndoAware<PlaceholderIdentifier>(this, null);
            _cancelButtonPlaceholderId = new UndoAware<PlaceholderIdentifier>(this, null);
            _useMainPlaceholderForPopups = new UndoAware<bool>(this, false);
            _oldDeviceType = new UndoAware<Navigation.DeviceType>(this, default(Navigation.DeviceType));
            _oldMainPlaceholderName = new UndoAware<string>(this, "");
            _oldAcceptPlaceholderName = new UndoAware<string>(this, "");
            _oldCancelPlaceholderName = new UndoAware<string>(this, "");
        }

        [ModelProperty("Widget", RetentionType.Owned, SdkName = "widget", Optional = true, IsPublic = true)]
        public Widget Widget
        {
            get { return _widget.Value; }
            // Stores the value first, then reparents it; setting null clears the property without
            // changing the old widget's Container.
            set
            {
                _widget.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The call of the master layout; null when the layout has none.
        /// </summary>
        [ModelProperty("LayoutCall", RetentionType.Owned, SdkName = "layoutCall", Optional = true, IsPublic = true)]
        public LayoutCall LayoutCall
        {
            get { return _layoutCall.Value; }
            set
            {
                // Reparents the new call in the same way as Widget, so its Container is always
                // this layout.
                _layoutCall.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("LayoutType", RetentionType.Persistent, SdkName = "layoutType", IsPublic = true)]
        public LayoutType LayoutType
        {
            get { return _layoutType.Value; }
            set { _layoutType.Value = value; }
        }

        [ModelProperty("MainPlaceholder", RetentionType.Model, SdkName = "mainPlaceholder", Optional = true)]
        public PlaceholderIdentifier MainPlaceholderId
        {
            get { return _mainPlaceholderId.Value; }
            set { _mainPlaceholderId.Value = value; }
        }

        [ModelProperty("AcceptButtonPlaceholder", RetentionType.Model, SdkName = "acceptButtonPlaceholder", Optional = true)]
        public PlaceholderIdentifier AcceptButtonPlaceholderId
        {
            get { return _acceptButtonPlaceholderId.Value; }
            set { _acceptButtonPlaceholderId.Value = value; }
        }

        [ModelProperty("CancelButtonPlaceholder", RetentionType.Model, SdkName = "cancelButtonPlaceholder", Optional = true)]
        public PlaceholderIdentifier CancelButtonPlaceholderId
        {
            get { return _cancelButtonPlaceholderId.Value; }
            set { _cancelButtonPlaceholderId.Value = value; }
        }

        [ModelProperty("UseMainPlaceholderForPopups", RetentionType.Persistent, SdkName = "useMainPlaceholderForPopups")]
        public bool UseMainPlaceholderForPopups
        {
            get { return _useMainPlaceholderForPopups.Value; }
            set { _useMainPlaceholderForPopups.Value = value; }
        }

        [ModelProperty("DeviceType", RetentionType.Persistent)]
        public Navigation.DeviceType OldDeviceType
        {
            get { return _oldDeviceType.Value; }
            set { _oldDeviceType.Value = value; }
        }

        [ModelProperty("MainPlaceholderName", RetentionType.Persistent)]
        public string OldMainPlaceholderName
        {
            get { return _oldMainPlaceholderName.Value; }
            set { _oldMainPlaceholderName.Value = value; }
        }

        [ModelProperty("AcceptPlaceholderName", RetentionType.Persistent)]
        public string OldAcceptPlaceholderName
        {
            get { return _oldAcceptPlaceholderName.Value; }
            set { _oldAcceptPlaceholderName.Value = value; }
        }

        [ModelProperty("CancelPlaceholderName", RetentionType.Persistent)]
        public string OldCancelPlaceholderName
        {
            get { return _oldCancelPlaceholderName.Value; }
            set { _oldCancelPlaceholderName.Value = value; }
        }

        /// <summary>
        /// The content of a native layout. The built layouts are web layouts that hold their widgets themselves
        /// (Widget) and are never native exported, so none has native content.
        /// </summary>
        public NativeLayoutContent Content => null;

        /// <summary>
        /// Built fresh on each read from the module identifier and the current name, so a rename
        /// changes it. Because it uses new, callers that hold the layout as its base type get the
        /// base Identifier instead.
        /// </summary>
        public new LayoutIdentifier Identifier => new LayoutIdentifier(GetModule().Identifier, Name);

        /// <summary>
        /// A call that exists but has no LayoutId does not count as a master layout.
        /// </summary>
        public bool HasMasterLayout => LayoutCall != null && LayoutCall.LayoutId != null;

        /// <summary>
        /// Both popup kinds count as popups.
        /// </summary>
        public bool IsPopup => LayoutType == LayoutType.Popup || LayoutType == LayoutType.ModalPopup;

        /// <summary>
        /// The placeholders that pages using this layout fill, with those of the master layout that
        /// this layout does not fill itself.
        /// </summary>
        public IEnumerable<Placeholder> GetPlaceholders()
        {
            // Reads them from this layout's storage objects of type Placeholder.
            return GetAllStorageObjects<Placeholder>();
        }

        public Placeholder GetPlaceholder(string name)
        {
            // Names are compared exactly; when several placeholders share a name the first found
            // wins, and the result is null when none matches.
            return GetPlaceholders().FirstOrDefault(p => p.Name == name);
        }

        public override IEnumerable<Widget> GetTopLevelWidgets()
        {
            // Arguments to the master layout come first, then the layout's own widget, and empty
            // arguments are skipped. Example: a call with two arguments, one of them empty, plus a
            // Widget gives two widgets.
            var fromMaster = LayoutCall == null ? Enumerable.Empty<Widget>() : LayoutCall.Arguments.Select(a => a.Widget).Where(w => w != null);
            return Widget == null ? fromMaster : fromMaster.Concat(new[] { Widget });
        }

        public override void RemoveChild(IFormsElement child)
        {
            // Anything other than the root widget goes to the LayoutCall; with no call it is
            // ignored.
            if (child == Widget)
                Widget = null;
            else
                LayoutCall?.RemoveChild(child);
        }

        public override void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // Single throws unless there is exactly one replacement, and the cast throws when that
            // replacement is not a Widget, so a child here can only be swapped for exactly one
            // widget.
            if (child == Widget)
                Widget = (Widget)replacements.Single();
            else
                LayoutCall?.ReplaceChild(child, replacements.Single());
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Only the Name of the id is checked, through GetPlaceholder; an unset main
            // placeholder is not reported.
            if (MainPlaceholderId != null && GetPlaceholder(MainPlaceholderId.Name) == null)
                problems.LegacyAddError("The main placeholder '{0}' does not exist in this layout.", MainPlaceholderId.Name).At(this);
            // The base checks run first, then the master call's own checks.
            LayoutCall?.Check(problems);
        }

        public override string GetHelpPageName() => "layout";
    }
}
