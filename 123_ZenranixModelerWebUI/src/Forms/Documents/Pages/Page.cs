/*
 * Holds a page document's model data in UndoAware wrappers and lists created for the page. Every
 * new page gets a LayoutCall and a title Text. The page's widgets are the arguments of that call,
 * and MainWidget picks the argument for the layout's main placeholder. The parsed URL is cached
 * lazily, and the cache is dropped when the URL changes or when OnParameterChanged runs. Allowed
 * module roles are stored as identifiers and turned into user roles through the project on each
 * read. Check runs the base checks, then those of the call, the title and each parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
    /// <summary>
    /// A page: its content fills the placeholders of the layout it calls (LayoutCall), it has a
    /// title, parameters, an optional URL and the module roles that may open it.
    /// </summary>
    [ModelClass("Forms", "Page", SdkName = "Pages$Page")]
    public sealed class Page : FormBase, IPage, ICallableForm, ICallableDocument<PageParameter>, IHasUrl, IHasLocalVariables
    {
        /// <summary>
        /// The argument name used for the main widget when the layout does not resolve or names no
        /// main placeholder.
        /// </summary>
        public const string MAIN_PLACEHOLDER_NAME = "Main";
        public const int DEFAULT_POPUP_WIDTH = 0;
        public const int DEFAULT_POPUP_HEIGHT = 0;
        public const bool DEFAULT_POPUP_RESIZABLE = true;

        private readonly UndoAware<LayoutCall> _layoutCall;
        private readonly UndoAware<Text> _titleText;
        private readonly UndoAwareList<PageParameter> parameters;
        private readonly UndoAwareList<LocalVariable> variables;
        private readonly UndoAwareList<ModuleRoleIdentifier> allowedRoleIds;
        private readonly UndoAware<string> _url;
        private readonly UndoAware<int> _popupWidth;
        private readonly UndoAware<int> _popupHeight;
        private readonly UndoAware<bool> _popupResizable;
        private readonly UndoAware<string> _popupCloseAction;
        private readonly UndoAware<string> _class;
        private readonly UndoAware<string> _style;
        /// <summary>
        /// The cache behind ParsedUrlContainer; it is not undo-aware. Url and OnParameterChanged
        /// set it to null, so the next read builds a new container.
        /// </summary>
        private ParsedPageUrlContainer parsedUrlContainer;

        // The storage makes a stored page from its folder alone, as it does the other documents; the
        // name and the rest are read in after.
        private Page(IFolder container) : this(container, "")
        {
        }

        /// <summary>
        /// The LayoutCall and the title are set through their properties so that their Container
        /// points at this page; a page made this way has an empty LayoutCall and an empty title
        /// Text.
        /// </summary>
        public Page(IFolder container, string name) : base(container, name)
        {
            _layoutCall = new UndoAware<LayoutCall>(this, null);
            _titleText = new UndoAware<Text>(this, null);
            parameters = new UndoAwareList<PageParameter>(this);
            variables = new UndoAwareList<LocalVariable>(this);
            allowedRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            _url = new UndoAware<string>(this, "");
            _popupWidth = new UndoAware<int>(this, DEFAULT_POPUP_WIDTH);
            _popupHeight = new UndoAware<int>(this, DEFAULT_POPUP_HEIGHT);
            _popupResizable = new UndoAware<bool>(this, DEFAULT_POPUP_RESIZABLE);
            _popupCloseAction = new UndoAware<string>(this, "");
            _class = new UndoAware<string>(this, "");
            _style = new UndoAware<string>(this, "");
            LayoutCall = new LayoutCall(this);
            TitleText = new Text(this);
        }

        /// <summary>
        /// Fills in the call's layout id and replaces the title with a Text in the given language
        /// whose value is the page name.
        /// </summary>
        public Page(IFolder container, string name, LayoutIdentifier layoutId, string languageCode) : this(container, name)
        {
            LayoutCall.LayoutId = layoutId;
            TitleText = new Text(this, languageCode, name);
        }

        [ModelProperty("LayoutCall", RetentionType.Owned, SdkName = "layoutCall", IsPublic = true)]
        public LayoutCall LayoutCall
        {
            get { return _layoutCall.Value; }
            set
            {
                _layoutCall.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Title", RetentionType.Owned, SdkName = "title", IsPublic = true)]
        public Text TitleText
        {
            get { return _titleText.Value; }
            set
            {
                _titleText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Empty when there is no title Text or when its CurrentText is null.
        /// </summary>
        public string Title => TitleText?.CurrentText ?? "";

        [ModelProperty("Parameters", RetentionType.Storage, SdkName = "parameters", IsPublic = true)]
        public IList<PageParameter> Parameters => parameters;

        IEnumerable<IFormParameter> ICallableForm.Parameters => parameters;

        /// <summary>
        /// The local variables of the document, which its widgets read and set.
        /// </summary>
        [ModelProperty("Variables", RetentionType.Owned, SdkName = "variables", IsPublic = true)]
        public IList<LocalVariable> Variables => variables;

        [ModelProperty("AllowedRoles", RetentionType.Persistent, SdkName = "allowedRoles", IsPublic = true)]
        public IList<ModuleRoleIdentifier> AllowedRoleIds => allowedRoleIds;

        /// <summary>
        /// A read-only view of the same list as AllowedRoleIds.
        /// </summary>
        public IEnumerable<ModuleRoleIdentifier> AllowedModuleRoleIds => allowedRoleIds;

        [ModelProperty("Url", RetentionType.Persistent, SdkName = "url", IsPublic = true)]
        public string Url
        {
            get { return _url.Value; }
            set
            {
                // The cache is cleared after the new value is stored, so the next
                // ParsedUrlContainer read parses the new URL.
                _url.Value = value;
                parsedUrlContainer = null;
            }
        }

        /// <summary>
        /// ??= creates and stores the container on the first read; later reads reuse it until Url
        /// or OnParameterChanged clears it.
        /// </summary>
        public ParsedUrlContainer ParsedUrlContainer => parsedUrlContainer ??= new ParsedPageUrlContainer(this);

        [ModelProperty("PopupWidth", RetentionType.Persistent, SdkName = "popupWidth")]
        public int PopupWidth
        {
            get { return _popupWidth.Value; }
            set { _popupWidth.Value = value; }
        }

        [ModelProperty("PopupHeight", RetentionType.Persistent, SdkName = "popupHeight")]
        public int PopupHeight
        {
            get { return _popupHeight.Value; }
            set { _popupHeight.Value = value; }
        }

        [ModelProperty("PopupResizable", RetentionType.Persistent, SdkName = "popupResizable")]
        public bool PopupResizable
        {
            get { return _popupResizable.Value; }
            set { _popupResizable.Value = value; }
        }

        /// <summary>
        /// The name of the button that closing the popup activates; empty for none.
        /// </summary>
        [ModelProperty("PopupCloseAction", RetentionType.Persistent, SdkName = "popupCloseAction")]
        public string PopupCloseAction
        {
            get { return _popupCloseAction.Value; }
            set { _popupCloseAction.Value = value; }
        }

        [ModelProperty("Class", RetentionType.Persistent, SdkName = "class")]
        public string Class
        {
            get { return _class.Value; }
            set { _class.Value = value; }
        }

        [ModelProperty("Style", RetentionType.Persistent, SdkName = "style")]
        public string Style
        {
            get { return _style.Value; }
            set { _style.Value = value; }
        }

        public new PageIdentifier Identifier => new PageIdentifier(GetModule().Identifier, Name);

        /// <summary>
        /// False when there is no call or its layout does not resolve.
        /// </summary>
        public bool IsPopup => LayoutCall?.Layout?.IsPopup ?? false;

        /// <summary>
        /// The widget in the main placeholder of the layout (or the only argument when the layout
        /// has no main placeholder).
        /// </summary>
        public Widget MainWidget
        {
            get
            {
                var argument = FindMainArgument();
                return argument?.Widget;
            }
            set
            {
                // When no argument matches, a new one is added under MainPlaceholderName; with no
                // LayoutCall at all, FindMainArgument gives null and the AddArgument call throws
                // NullReferenceException.
                var argument = FindMainArgument();
                if (argument != null)
                    argument.Widget = value;
                else
                    LayoutCall.AddArgument(MainPlaceholderName, value, true);
            }
        }

        /// <summary>
        /// Falls back to Main when there is no call, no resolved layout or no main placeholder id.
        /// </summary>
        private string MainPlaceholderName => LayoutCall?.Layout?.MainPlaceholderId?.Name ?? MAIN_PLACEHOLDER_NAME;

        /// <summary>
        /// Example: arguments Main and Footer give Main; a single argument named Content is chosen
        /// although its name does not match; two non-matching arguments, or no call, give null.
        /// </summary>
        private FormCallArgument FindMainArgument()
        {
            return LayoutCall?.Arguments.FirstOrDefault(a => a.ParameterName == MainPlaceholderName)
                ?? (LayoutCall?.Arguments.Count() == 1 ? LayoutCall.Arguments.Single() : null);
        }

        public override IEnumerable<Widget> GetTopLevelWidgets()
        {
            // The widgets of all arguments in argument order, with empty arguments skipped.
            return LayoutCall == null ? Enumerable.Empty<Widget>() : LayoutCall.Arguments.Select(a => a.Widget).Where(w => w != null);
        }

        /// <summary>
        /// The widgets of the given type in the page's content, leaving out layout widgets.
        /// </summary>
        public IEnumerable<T> GetNonLayoutWidgetsInContent<T>() where T : Widget
        {
            // Searches the storage objects of each top-level widget for T and drops those whose
            // IsLayoutWidget is true.
            return GetTopLevelWidgets().SelectMany(w => w.GetAllStorageObjects<T>()).Where(w => !w.IsLayoutWidget);
        }

        public IList<UserRoleIdentifier> GetAllowedUserRoleIds()
        {
            var project = GetProject();
            // Computed on every call, and AllowedUserRoleIds calls this too, so each read
            // recomputes; a page outside a project gives an empty list.
            return project == null ? new List<UserRoleIdentifier>() : project.ComputeAllowedUserRoles(AllowedRoleIds).ToList();
        }

        public IList<UserRoleIdentifier> AllowedUserRoleIds => GetAllowedUserRoleIds();

        public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
        {
            // Copies the input first, so passing AllowedRoleIds itself, or a lazy query over it,
            // is not emptied by Clear before it has been read.
            var newRoles = roleIds.ToList();
            allowedRoleIds.Clear();
            foreach (var roleId in newRoles)
                allowedRoleIds.Add(roleId);
        }

        #region Parameters

        IList<PageParameter> ICallableDocument<PageParameter>.GetParameters() => parameters;

        IEnumerable<ICallableDocumentParameter> ICallableDocument.GetParameters() => parameters;

        public DataType ReturnType => DataType.Void;

        /// <summary>
        /// The one object parameter of the page, if it has one.
        /// </summary>
        public PageParameter GetFormParameter()
        {
            // Only the count is checked, not the type: exactly one parameter is returned, and zero
            // or several parameters give null.
            return parameters.Count == 1 ? parameters[0] : null;
        }

        public Option<PageParameter> FindFormParameter()
        {
            return parameters.Count == 1 ? Option.Some(parameters[0]) : Option.None;
        }

        public IFormParameter AddParameterFor(EntityIdentifier entityId, string preferredName = null)
        {
            var parameter = new PageParameter(this)
            {
                Name = StringUtil.GetUniqueName(preferredName ?? entityId.Name, parameters.Select(p => p.Name)),
            };
            parameters.Add(parameter);
            parameter.Type = DataType.Object(entityId);
            return parameter;
        }

        public void RemoveParameters(Func<IFormParameter, bool> predicate)
        {
            // Clears the URL cache once after the removal, even when no parameter matched.
            ListUtil.RemoveAll(parameters, p => predicate(p));
            OnParameterChanged();
        }

        /// <summary>
        /// A changed parameter changes the URL's parameter segments.
        /// </summary>
        internal void OnParameterChanged()
        {
            parsedUrlContainer = null;
        }

        #endregion

        #region Widget container

        public override void RemoveChild(IFormsElement child)
        {
            // Parameters are removed from the list directly; every other child is passed to the
            // layout call.
            if (child is PageParameter parameter)
                parameters.Remove(parameter);
            else
                LayoutCall?.RemoveChild(child);
        }

        public override void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // Single throws unless exactly one replacement is given; with no LayoutCall nothing
            // happens.
            LayoutCall?.ReplaceChild(child, replacements.Single());
        }

        #endregion

        public override void Check(IProblems problems)
        {
            // The base checks run first, then the layout call, then the title, then each parameter
            // in list order.
            base.Check(problems);
            LayoutCall?.Check(problems);
            TitleText?.Check(problems);
            foreach (var parameter in parameters)
                parameter.Check(problems);
        }

        public override string GetHelpPageName() => "page";
    }
}
