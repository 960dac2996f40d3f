/*
 * Holds one region of a scroll container: an optional child widget kept through a MaybeWidget
 * helper, plus a size mode, size, toggle mode, CSS class, style and owned appearance, each held in
 * an UndoAware field. Position is not stored but asked of the owning container on every read.
 * Collapsible, IsTopOrBottom, Check and GetDescription all build on that position. Removing and
 * replacing the child are passed on to the MaybeWidget helper.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	[ModelClass("Forms", "ScrollContainerRegion", OldQualifiedNames = new[] {"Forms$BorderContainerRegion", "Forms$LayoutContainerRegion"})]
	public class ScrollContainerRegion : FormsElement<ScrollContainer>, IWidgetContainer, IHasContext, IThemable
	{
		// These are the defaults the SizeMode setter applies when the mode switches to Pixels or
		// Percentage.
		public const SizeMode DEFAULT_SIZE_MODE = SizeMode.Auto;
		public const int DEFAULT_PIXEL_SIZE = 200;
		public const int DEFAULT_PERCENTAGE_SIZE = 20;

		private readonly MaybeWidget maybeWidget;

		private readonly UndoAware<SizeMode> _sizeMode;
		private readonly UndoAware<int> _size;
		private readonly UndoAware<ToggleMode> _toggleMode;
		private readonly UndoAware<string> _class;
		private readonly UndoAware<string> _style;
		private readonly UndoAware<Appearance> _appearance;

		[UsedImplicitly]
		public ScrollContainerRegion(ScrollContainer container) : base(container)
		{
			maybeWidget = new MaybeWidget(this);
			_sizeMode = new UndoAware<SizeMode>(this, DEFAULT_SIZE_MODE);
			// Size starts at the pixel default while the mode starts at Auto.
			_size = new UndoAware<int>(this, DEFAULT_PIXEL_SIZE);
			_toggleMode = new UndoAware<ToggleMode>(this, ToggleMode.None);
			_class = new UndoAware<string>(this, "");
			_style = new UndoAware<string>(this, "");
			_appearance = new UndoAware<Appearance>(this, null);
			// The appearance is assigned through the property, not the field, so the setter sets
			// the new appearance's Container to this region.
			Appearance = new Appearance(this);
		}

		[ModelProperty("Appearance", RetentionType.Owned)]
		public Appearance Appearance
		{
			get { return _appearance.Value; }
			// A null appearance is stored as it is, and only a non-null one gets its Container
			// set.
			set
			{
				_appearance.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("Widget", RetentionType.HardcodedStorageOnly)]
		protected Widget StorageWidget
		{
			get { return maybeWidget.StorageWidget; }
			set { maybeWidget.StorageWidget = value; }
		}

		public Widget Widget
		{
			get { return maybeWidget.Widget; }
			set { maybeWidget.Widget = value; }
		}

		public MaybeWidget MaybeWidget
		{
			get { return maybeWidget; }
		}

		[ModelProperty("SizeMode", RetentionType.HardcodedStorageOnly)]
		protected SizeMode DbSizeMode
		{
			get { return _sizeMode.Value; }
			set { _sizeMode.Value = value; }
		}

		// Setting Pixels resets Size to 200 and setting Percentage resets it to 20, even when the
		// mode is unchanged; Auto leaves Size alone. For example, a 30 percent region set to
		// Percentage again drops to 20.
		public SizeMode SizeMode
		{
			get { return DbSizeMode; }
			set
			{
				DbSizeMode = value;
				switch (value)
				{
					case SizeMode.Pixels:
						Size = DEFAULT_PIXEL_SIZE;
						break;
					case SizeMode.Percentage:
						Size = DEFAULT_PERCENTAGE_SIZE;
						break;
				}
			}
		}

		[ModelProperty("Size", RetentionType.HardcodedStorageOnly)]
		public int Size
		{
			get { return _size.Value; }
			set { _size.Value = value; }
		}

		/// <summary>
		/// How a sidebar region is toggled (a sidebar toggle button sets it for the sidebar it
		/// opens and closes); None for a region that is always shown.
		/// </summary>
		[ModelProperty("ToggleMode", RetentionType.Persistent)]
		public ToggleMode ToggleMode
		{
			get { return _toggleMode.Value; }
			set { _toggleMode.Value = value; }
		}

		[ModelProperty("Class", RetentionType.DefaultStorageAndProjection)]
		public string Class
		{
			get { return _class.Value; }
			set { _class.Value = value; }
		}

		[ModelProperty("Style", RetentionType.DefaultStorageAndProjection)]
		public string Style
		{
			get { return _style.Value; }
			set { _style.Value = value; }
		}

		// True only for a left or right region whose container sits directly in a Layout that has
		// no master layout and holds at least one SidebarToggleButton for the same side. Top,
		// bottom and center regions are never collapsible.
		public bool Collapsible
		{
			get
			{
				if (Position == RegionPosition.Left || Position == RegionPosition.Right)
				{
					var layout = Container.Container as Layout;
					if (layout != null && !layout.HasMasterLayout &&
					    layout.GetAllStorageObjects<SidebarToggleButton>().Any(PointsToMe))
					{
						return true;
					}
				}
				return false;
			}
		}

		// && binds tighter than ||, so this matches a Left toggle to a Left region or a Right
		// toggle to a Right region, and every other pairing is false.
		private bool PointsToMe(SidebarToggleButton sidebarToggle)
		{
			return sidebarToggle.Region == SidebarToggleRegion.Left &&
			       Position == RegionPosition.Left ||
			       sidebarToggle.Region == SidebarToggleRegion.Right &&
			       Position == RegionPosition.Right;
		}

		public RegionPosition Position
		{
			get { return Container.GetRegionPosition(this); }
		}

		public bool IsTopOrBottom
		{
			get { return Position == RegionPosition.Top || Position == RegionPosition.Bottom; }
		}

		public void RemoveChild(IFormsElement child)
		{
			maybeWidget.RemoveChild(child);
		}

		/// <summary>
		/// The container's form of the call: one widget takes the child's place.
		/// </summary>
		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
		    ReplaceChild(child, replacements.Single());
		}

		public void ReplaceChild(IWidget child, IWidget replacement)
		{
			maybeWidget.ReplaceChild(child, replacement);
		}

		// Only percentage sizes are checked: 120 in Percentage mode adds an error built from the
		// two names, while 120 pixels passes, as does any size in Auto mode.
		public void Check(IProblems problems, string sizeName, string regionName)
		{
			if (SizeMode == SizeMode.Percentage && Size > 100)
			{
				problems
					.LegacyAddError(string.Format("{0} of {1} cannot be more than 100 percent.", sizeName, regionName))
					.At(this);
			}
		}

		// Replaces the current widget, if any, with a new Placeholder owned by this region and
		// carrying the given name.
		public void SetPlaceholder(string placeholderName)
		{
			Widget = new Placeholder(this) { Name = placeholderName };
		}

		// The text uses the position's enum name and the container's type and name, and lower only
		// lowers the first letter.
		public string GetDescription(bool includeName, bool lower, bool includeContainer = false)
		{
			string description = string.Format(
				"{0} region of {1}", Position, Description.TypeAndName(Container, true, true));
			return lower ? StringUtil.LowerCaseFirst(description) : description;
		}
	}
}
