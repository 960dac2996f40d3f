/*
 * Holds one tab page of a tab container in the model: its name, caption text, child widgets and
 * optional conditional visibility settings. Each of these lives in an undo-aware field created in
 * the constructor. The caption text and the visibility settings are owned values, so their setters
 * point the new value's Container at this page. Widget insertion and replacement are handed to
 * ElementUtil together with the page's own widget list, while removal edits that list directly.
 * Role restrictions and allowed roles are derived from ConditionalVisibilitySettings, so a page
 * without those settings has no allowed roles and needs no named user.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers
{
	/// <summary>
	/// One page of a tab container: a caption on its tab and the widgets shown when it is
	/// active. Like a widget it has a name and can be hidden by a condition or for user roles.
	/// </summary>
	[ModelClass("Forms", "TabPage", SdkName = "Pages$TabPage")]
	public class TabPage : FormsElement<TabContainer>, IWidgetContainer, INamedElement, IConditionallyVisible, IHasTexts
	{
		private readonly UndoAwareList<Widget> widgets;
		private readonly UndoAware<string> _name;
		private readonly UndoAware<Text> _caption;
		private readonly UndoAware<ConditionalVisibilitySettings> _conditionalVisibilitySettings;

		public TabPage(TabContainer container)
			: base(container)
		{
			widgets = new UndoAwareList<Widget>(this);
			// The name starts as an empty string, not null.
			_name = new UndoAware<string>(this, "");
			// Caption reads CurrentText through CaptionText without a null check, so it relies on
			// this initial Text owned by the page.
			_caption = new UndoAware<Text>(this, new Text(this));
			// Null means the page has no conditional visibility; HasRolesRestrictions and
			// GetAllowedRoles both treat null as no restriction.
			_conditionalVisibilitySettings = new UndoAware<ConditionalVisibilitySettings>(this, null);
		}

		public TabPage(TabContainer container, string caption)
			: this(container)
		{
			// Writes the text directly, not through the UndoManager.PropDo step that the Caption
			// setter uses.
			CaptionText.CurrentText = caption;
		}

		[ModelProperty("Name", RetentionType.Model, SdkName = "name")]
		public string Name
		{
			get { return _name.Value; }
			set { _name.Value = value; }
		}

		[ModelProperty("Caption", RetentionType.Owned, SdkName = "caption")]
		public Text CaptionText
		{
			get { return _caption.Value; }
			set
			{
				_caption.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		public string Caption
		{
			get { return CaptionText.CurrentText; }
			// The change is recorded under the property name "caption", so editing the caption
			// string is one undoable step.
			set { UndoManager.PropDo(this, "caption", () => CaptionText.CurrentText = value); }
		}

		[ModelProperty("Widgets", RetentionType.Embedded, SdkName = "widgets")]
		public IList<Widget> Widgets => widgets;

		[ModelProperty("ConditionalVisibilitySettings", RetentionType.Owned, SdkName = "conditionalVisibilitySettings", Optional = true)]
		public ConditionalVisibilitySettings ConditionalVisibilitySettings
		{
			get { return _conditionalVisibilitySettings.Value; }
			set
			{
				_conditionalVisibilitySettings.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// The condition settings of models saved before conditional visibility settings; read
		/// once by the conversion that turns them into ConditionalVisibilitySettings.
		/// </summary>
		[ModelProperty("ConditionSettings", RetentionType.StoreInDatabase)]
		public OldConditionSettings OldConditionSettings { get; set; }

		/// <summary>
		/// True only when settings exist, security is not ignored and at least one module role is
		/// listed; for example, settings with IgnoreSecurity true and two roles give false.
		/// </summary>
		public bool HasRolesRestrictions => ConditionalVisibilitySettings != null && ConditionalVisibilitySettings.IgnoreSecurity == false && ConditionalVisibilitySettings.ModuleRoles.Any();

		public IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			// Without settings this returns an empty sequence rather than null.
			return ConditionalVisibilitySettings?.GetAllowedRoles() ?? Enumerable.Empty<UserRoleIdentifier>();
		}

		/// <summary>
		/// A named user is needed exactly when role restrictions apply.
		/// </summary>
		public bool NeedsNamedUser => HasRolesRestrictions;

		public Option<MicroflowExpression> AdditionalVisibilityConstraint => Option.None;

		/// <summary>
		/// Default names are "tabPage" followed by a number.
		/// </summary>
		public string GetNamePrefix()
		{
			return "tabPage";
		}

		public void InsertWidget(int index, Widget widget)
		{
			// The page itself is passed as the parent, together with its own widget list.
			ElementUtil.InsertChild(this, widgets, index, widget, true);
		}

		public void RemoveChild(IFormsElement child)
		{
			// The cast throws when the child is not a Widget.
			widgets.Remove((Widget) child);
		}

		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
			ElementUtil.ReplaceChild(this, widgets, child, replacements);
		}

		public void CollectTexts(TextOccurrences occurrences)
		{
			// Only the caption is collected here; texts of the child widgets are not added by this
			// method.
			occurrences.AddOccurrence(this, CaptionText);
		}
	}
}
