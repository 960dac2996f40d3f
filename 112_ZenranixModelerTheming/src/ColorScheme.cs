/*
 * Declares a static tree of named colour slots. Each leaf is a get-only static property that holds
 * its own ColorSchemeColor, created with new when the nested class that declares it is
 * initialised. Callers reach a slot by its full path, such as
 * ColorScheme.Controls.Button.TextDefault. Every property except
 * ModuleSecurity.NotUsedCellBackground lacks a setter, so the object returned for a path stays the
 * same for the whole process. Init is the only method: it builds four theme objects and calls Init
 * on each in a fixed order. Nothing in this file reads or writes the contents of a slot.
 */
using Eto.Drawing;
using System;

namespace Zenranix.Modeler.Theming;

/// <summary>
/// Being static, the class can't be instantiated and only serves as the outer name for the nested
/// classes. It declares no static fields of its own, so calling ColorScheme.Init creates none of
/// the slots by itself. Each nested class has its own type initializer, which the runtime runs no
/// later than the first read of one of that class's properties.
/// </summary>
public static class ColorScheme
{
	/// <summary>
	/// Runs four Init calls one after another on the calling thread, in the order written: dark,
	/// light, then the common set for Theme.Dark and then for Theme.Light. Nothing here records
	/// that Init has already run, so a second call builds and runs all four again. If a constructor
	/// or an Init throws, the calls after it are skipped and the exception reaches the caller.
	/// </summary>
	public static void Init()
	{
		// The theme object is used for this one call and then dropped. Any lasting effect of its
		// Init has to be made through state outside the object, because the instance is not stored
		// anywhere.
		new ColorThemeDark().Init();
		new ColorThemeLight().Init();
		// The colours the WPF/WinForms styles use, the same in both themes.
		new ColorThemeCommon(Theme.Dark).Init();
		// ColorThemeCommon is constructed twice, once for each Theme value. Because this call
		// comes last, its effects are the ones left wherever it and an earlier call write to the
		// same place.
		new ColorThemeCommon(Theme.Light).Init();
	}

	/// <summary>
	/// Holds a single slot. Inside ColorScheme.Text, the property Text.Accent hides this class, so
	/// code placed there must write ColorScheme.Accent.Inverse to reach it.
	/// </summary>
	public static class Accent
	{
		/// <summary>
		/// Created once, the first time the Accent class is touched. The property has no setter, so
		/// the object it returns can't be swapped for another.
		/// </summary>
		public static ColorSchemeColor Inverse { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Holds 25 slots. Inside this class, the simple names DockControl, Notification and StatusBar
	/// mean the properties declared here, not the top-level classes of the same names, so those
	/// classes must be written with a ColorScheme prefix from here. Reading any one slot, for
	/// example Background.Banner, runs the class's initializer, which creates all 25 objects at
	/// once.
	/// </summary>
	public static class Background
	{
		public static ColorSchemeColor Banner { get; } = new ColorSchemeColor();
		/// <summary>
		/// Background.Default, Border.Default, Text.Default and the other Default slots are all
		/// separate objects. Every initializer in this file calls new, so no two paths ever share
		/// an instance.
		/// </summary>
		public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
		public static ColorSchemeColor DropShadow { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Popup { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Selection { get; } = new ColorSchemeColor();
		public static ColorSchemeColor SelectionInactive { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Tag { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Disabled { get; } = new ColorSchemeColor();
		/// <summary>
		/// This slot is unrelated to the Controls.Grid class. The two only share a name, and each
		/// slot reached under Controls.Grid is a separate object.
		/// </summary>
		public static ColorSchemeColor Grid { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Highlight { get; } = new ColorSchemeColor();
		public static ColorSchemeColor InactiveHighlight { get; } = new ColorSchemeColor();
		/// <summary>
		/// Light exists here and under Text, as two separate objects. Inside this class, Light
		/// means this property.
		/// </summary>
		public static ColorSchemeColor Light { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TabbedEditor { get; } = new ColorSchemeColor();
		/// <summary>
		/// Toolbar here, the ToolBar class under Controls and the top-level Toolbox class are three
		/// separate names. Changing the case of one of them would point at a different member or
		/// fail to compile.
		/// </summary>
		public static ColorSchemeColor Toolbar { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolbarButtonHighlight { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolWindow { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Transparent { get; } = new ColorSchemeColor();
		/// <summary>
		/// This property shares its name with the top-level DockControl class but not its object.
		/// Inside Background the name resolves to this property, so code here must write
		/// ColorScheme.DockControl.Background to reach the other group.
		/// </summary>
		public static ColorSchemeColor DockControl { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Notification { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ProgressBar { get; } = new ColorSchemeColor();
		/// <summary>
		/// This slot, StatusBar.Background and Text.StatusBar are three separate objects.
		/// StatusBarMouseDown and StatusBarMouseOver sit beside it here and have no counterparts in
		/// the StatusBar class.
		/// </summary>
		public static ColorSchemeColor StatusBar { get; } = new ColorSchemeColor();
		public static ColorSchemeColor StatusBarMouseDown { get; } = new ColorSchemeColor();
		public static ColorSchemeColor StatusBarMouseOver { get; } = new ColorSchemeColor();
		/// <summary>
		/// Declares the badge slot and its highlight variant. The three badge backgrounds in
		/// DockControl (Default, Error and Recommendation) are different slots from these two.
		/// </summary>
		public static ColorSchemeColor ToolWindowBadge { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolWindowBadgeHighlight { get; } = new ColorSchemeColor();

		/// <summary>
		/// Fill colours for activity shapes, each paired with the border of the same name under
		/// Border.ActionActivity.
		/// </summary>
		public static class ActionActivity
		{
			/// <summary>
			/// The eight colour names, Blue, Gray, Green, LightBlue, Orange, Purple, Red and
			/// Yellow, repeat in Border.ActionActivity and in the four colour classes under
			/// MicroflowEditor.Activity. That makes 48 slots with these names, and each one is its
			/// own object.
			/// </summary>
			public static ColorSchemeColor Blue { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Gray { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Green { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LightBlue { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Orange { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Purple { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Red { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Yellow { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Borders of the WPF/WinForms styled controls (buttons, toolbars).
	/// </summary>
	public static class Border
	{
		/// <summary>
		/// Inside Border, the simple name Button means this property, and Default and Selection
		/// mean Border's own slots rather than Background.Default or Background.Selection. Code
		/// here has to qualify the others with ColorScheme.
		/// </summary>
		public static ColorSchemeColor Button { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolbarButtonHighlight { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolbarSeparator { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Selection { get; } = new ColorSchemeColor();
		/// <summary>
		/// Hover is the name used in this class. Most other classes name the same kind of state
		/// MouseOver, so a search for one spelling will not find the other.
		/// </summary>
		public static ColorSchemeColor Hover { get; } = new ColorSchemeColor();

		/// <summary>
		/// Outlines matching the fills of the same name under Background.ActionActivity.
		/// </summary>
		public static class ActionActivity
		{
			/// <summary>
			/// Declared in the same order as the fills, Blue through Yellow, which makes a
			/// name-by-name check between the two classes easy. The pairing exists by name only,
			/// since no code ties one object to the other.
			/// </summary>
			public static ColorSchemeColor Blue { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Gray { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Green { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LightBlue { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Orange { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Purple { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Red { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Yellow { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Named palette colours the styles use directly.
	/// </summary>
	public static class CommonColors
	{
		/// <summary>
		/// Holds nine slots. The numbered ones are declared in ascending order of their suffix, but
		/// the suffix is part of the name only, and nothing here ties a slot to a numeric value.
		/// </summary>
		public static ColorSchemeColor Blue3 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight1 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight5 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight10 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight50 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight75 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight90 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Midnight100 { get; } = new ColorSchemeColor();
		public static ColorSchemeColor White { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Breadcrumbs (plural) is a different class from PageEditor.Breadcrumb (singular). The two
	/// Background slots are separate objects, and only this class has the LinkButton pair.
	/// </summary>
	public static class Breadcrumbs
	{
		/// <summary>
		/// Inside Breadcrumbs, the name Background means this property and hides the top-level
		/// Background class.
		/// </summary>
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		public static ColorSchemeColor LinkButtonDefault { get; } = new ColorSchemeColor();
		public static ColorSchemeColor LinkButtonDisabled { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Holds 19 slots. Inside Text, the names Accent and StatusBar mean the properties declared
	/// here and hide the top-level classes, so ColorScheme.Accent and ColorScheme.StatusBar must be
	/// written out from inside this class.
	/// </summary>
	public static class Text
	{
		public static ColorSchemeColor Alternate { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Error { get; } = new ColorSchemeColor();
		public static ColorSchemeColor GlyphIcon { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Warning { get; } = new ColorSchemeColor();
		public static ColorSchemeColor InfoWindow { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Link { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Selection { get; } = new ColorSchemeColor();
		/// <summary>
		/// This property hides the Accent class within Text. Text.Accent and Accent.Inverse are
		/// separate objects.
		/// </summary>
		public static ColorSchemeColor Accent { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Light { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Primary { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Secondary { get; } = new ColorSchemeColor();
		/// <summary>
		/// This name differs from ObleVio.SuppressedBestPracticeBotRecommendationText, and the two
		/// slots are separate objects.
		/// </summary>
		public static ColorSchemeColor SuppressedPerformanceBotRecommendation { get; } = new ColorSchemeColor();
		/// <summary>
		/// Text.StatusBar, StatusBar.Text and Background.StatusBar are three separate slots.
		/// </summary>
		public static ColorSchemeColor StatusBar { get; } = new ColorSchemeColor();
		/// <summary>
		/// NotificationHeader and NotificationMessage here are separate from
		/// Notification.Text.Header and Notification.Text.Message, and from NotificationBar.Text.
		/// </summary>
		public static ColorSchemeColor NotificationHeader { get; } = new ColorSchemeColor();
		public static ColorSchemeColor NotificationMessage { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Deprecation { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Highlight { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Note { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Holds three slots. Inside ToolTip, the names Background, Border and Text mean these
	/// properties and hide the top-level classes, so those groups must be written as
	/// ColorScheme.Background and so on from here.
	/// </summary>
	public static class ToolTip
	{
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Holds 21 slots. Splitter, TabbedEditorBackground and ToolWindowBackground here are separate
	/// objects from Controls.Splitter, Background.TabbedEditor and Background.ToolWindow, even
	/// where the names line up.
	/// </summary>
	public static class DockControl
	{
		/// <summary>
		/// Inside DockControl, Background means this property, so the top-level class of that name
		/// must be written as ColorScheme.Background.
		/// </summary>
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		public static ColorSchemeColor CanvasEditorBackground { get; } = new ColorSchemeColor();
		/// <summary>
		/// The close button and the menu button each get pressed and hovered background slots plus
		/// an icon slot. Neither has a resting background slot of its own.
		/// </summary>
		public static ColorSchemeColor CloseButtonBackgroundMouseDown { get; } = new ColorSchemeColor();
		public static ColorSchemeColor CloseButtonBackgroundMouseOver { get; } = new ColorSchemeColor();
		public static ColorSchemeColor CloseButtonIcon { get; } = new ColorSchemeColor();
		public static ColorSchemeColor MenuButtonBackgroundMouseDown { get; } = new ColorSchemeColor();
		public static ColorSchemeColor MenuButtonBackgroundMouseOver { get; } = new ColorSchemeColor();
		public static ColorSchemeColor MenuButtonIcon { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Splitter { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TabbedEditorBackground { get; } = new ColorSchemeColor();
		/// <summary>
		/// Tab items have hovered and selected backgrounds, with no default one here. Their text
		/// has a default slot and a selected slot.
		/// </summary>
		public static ColorSchemeColor TabItemBackgroundMouseOver { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TabItemBackgroundSelected { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TabItemTextDefault { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TabItemTextSelected { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TabStripBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolWindowBackground { get; } = new ColorSchemeColor();
		/// <summary>
		/// Three badge backgrounds, Default, Error and Recommendation, share the single
		/// ToolWindowBadgeText slot below. Adding a fourth kind only needs a new background slot
		/// unless it also needs its own text colour.
		/// </summary>
		public static ColorSchemeColor ToolWindowBadgeBackgroundDefault { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolWindowBadgeBackgroundError { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolWindowBadgeBackgroundRecommendation { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ToolWindowBadgeText { get; } = new ColorSchemeColor();
		public static ColorSchemeColor UnsavedDocumentIndicator { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Five kinds, Danger, Info, Neutral, Success and Warning, each have a Background slot and a
	/// Border slot, plus one Text slot shared by all of them. The two lists are kept in the same
	/// alphabetical order, and nothing links a background to its border except the shared suffix.
	/// </summary>
	public static class NotificationBar
	{
		public static ColorSchemeColor BackgroundDanger { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BackgroundInfo { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BackgroundNeutral { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BackgroundSuccess { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BackgroundWarning { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BorderDanger { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BorderInfo { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BorderNeutral { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BorderSuccess { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BorderWarning { get; } = new ColorSchemeColor();
		/// <summary>
		/// Inside NotificationBar, Text means this property and hides the top-level Text class.
		/// </summary>
		public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		/// <summary>
		/// Names only the pressed and hovered states. VersionControl.NotificationBar.CloseButton
		/// declares the same two names as separate objects.
		/// </summary>
		public static class CloseButton
		{
			public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Inside StatusBar, Background and Text mean this class's properties, and ProgressBar means
	/// the nested class below. Controls.ProgressBar, with three slots, and Background.ProgressBar
	/// are separate.
	/// </summary>
	public static class StatusBar
	{
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		/// <summary>
		/// Covers the usual three-state set of Default, MouseDown and MouseOver. Only backgrounds
		/// are named here, with no border or text slots.
		/// </summary>
		public static class LanguageDropDown
		{
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Holds two slots, Background and Bar. Controls.ProgressBar adds a Border, so a status bar
		/// bar and a control bar can't be made to share a border through these names.
		/// </summary>
		public static class ProgressBar
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Bar { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Holds five tile slots. The border has Default, MouseDown and MouseOver states, while the
	/// background has a single slot.
	/// </summary>
	public static class Toolbox
	{
		public static ColorSchemeColor TileBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TileBorderDefault { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TileBorderMouseDown { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TileBorderMouseOver { get; } = new ColorSchemeColor();
		public static ColorSchemeColor TileFallbackIconBackground { get; } = new ColorSchemeColor();
		/// <summary>
		/// Inside Preview, Background means this property. BackgroundEmpty is a separate slot for
		/// the empty state, with the same split as ImageSelector's ImageBackground and
		/// ImageBackgroundEmpty.
		/// </summary>
		public static class Preview
		{
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundEmpty { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Holds five slots plus the TitleBar subtree. Inside Window, Border means this property and
	/// hides the top-level Border class. BannerBackground is separate from Background.Banner.
	/// </summary>
	public static class Window
	{
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BannerBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor BannerText { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		public static ColorSchemeColor PanelBackground { get; } = new ColorSchemeColor();
		/// <summary>
		/// Inside TitleBar, Background means this property and Button means the nested class below,
		/// not Controls.Button.
		/// </summary>
		public static class TitleBar
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Foreground { get; } = new ColorSchemeColor();
			/// <summary>
			/// Holds five slots: the pressed and hovered backgrounds are split into a Close variant
			/// and a Default variant, and one Foreground serves all title bar buttons. There is no
			/// resting background slot.
			/// </summary>
			public static class Button
			{
				public static ColorSchemeColor BackgroundMouseDownClose { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundMouseDownDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundMouseOverClose { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundMouseOverDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Foreground { get; } = new ColorSchemeColor();
			}
		}
	}

	/// <summary>
	/// Canvas colours for the microflow editor. Its nested ObleVio, DragSelection, Annotation and
	/// Parameter classes share names with classes elsewhere in this file. Inside MicroflowEditor
	/// those names resolve to the nested versions, and each holds its own instances.
	/// </summary>
	public static class MicroflowEditor
	{
		/// <summary>
		/// Holds eight slots. Connection points and resize handles each have a Default and a
		/// MouseOver background and a single border. SelectionBorder and SelectionDisabledBorder
		/// apply to the editor as a whole.
		/// </summary>
		public static ColorSchemeColor ConnectionPointBackgroundDefault { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ConnectionPointBackgroundMouseOver { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ConnectionPointBorder { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ResizeHandleBackgroundDefault { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ResizeHandleBackgroundMouseOver { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ResizeHandleBorder { get; } = new ColorSchemeColor();
		public static ColorSchemeColor SelectionBorder { get; } = new ColorSchemeColor();
		public static ColorSchemeColor SelectionDisabledBorder { get; } = new ColorSchemeColor();
		/// <summary>
		/// Holds four slots plus four colour classes of eight names each, 36 in all. Inside
		/// Activity, the names Background and Border mean the nested classes, so the top-level
		/// groups must be written with the ColorScheme prefix.
		/// </summary>
		public static class Activity
		{
			public static ColorSchemeColor Caption { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DisabledCaption { get; } = new ColorSchemeColor();
			/// <summary>
			/// The paused-object border comes in a selected and an unselected variant, named for
			/// the microflow rather than the object.
			/// </summary>
			public static ColorSchemeColor PausedObjectBorderSelectedMicroflow { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PausedObjectBorderUnselectedMicroflow { get; } = new ColorSchemeColor();
			/// <summary>
			/// For example, inside Activity the expression Background.Blue resolves to
			/// Activity.Background.Blue, while Background.Default fails to compile because this
			/// class holds only the eight colour names. The top-level slot must then be written as
			/// ColorScheme.Background.Default.
			/// </summary>
			public static class Background
			{
				public static ColorSchemeColor Blue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Gray { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Green { get; } = new ColorSchemeColor();
				public static ColorSchemeColor LightBlue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Orange { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Purple { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Red { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Yellow { get; } = new ColorSchemeColor();
			}
			/// <summary>
			/// DisabledBackground and DisabledBorder repeat the same eight names, so each colour
			/// has four activity slots here: fill, disabled fill, border and disabled border.
			/// </summary>
			public static class DisabledBackground
			{
				public static ColorSchemeColor Blue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Gray { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Green { get; } = new ColorSchemeColor();
				public static ColorSchemeColor LightBlue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Orange { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Purple { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Red { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Yellow { get; } = new ColorSchemeColor();
			}
			public static class Border
			{
				public static ColorSchemeColor Blue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Gray { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Green { get; } = new ColorSchemeColor();
				public static ColorSchemeColor LightBlue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Orange { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Purple { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Red { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Yellow { get; } = new ColorSchemeColor();
			}
			public static class DisabledBorder
			{
				public static ColorSchemeColor Blue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Gray { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Green { get; } = new ColorSchemeColor();
				public static ColorSchemeColor LightBlue { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Orange { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Purple { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Red { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Yellow { get; } = new ColorSchemeColor();
			}
		}
		/// <summary>
		/// Holds four slots. DomainModelEditor.Annotation has six, with BorderDefault and
		/// BorderSelected in place of a single Border, so the two annotation classes can't be used
		/// in place of each other.
		/// </summary>
		public static class Annotation
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Caption { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PlaceHolder { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// BreakEvent, ContinueEvent, EndEvent, EntityAccessBadge, ErrorEvent, ExclusiveMerge,
		/// Parameter and StartEvent each hold exactly a Background and a Border slot.
		/// ExclusiveSplit, InheritanceSplit and Loop add a Caption.
		/// </summary>
		public static class BreakEvent
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class ContinueEvent
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class DragSelection
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class EndEvent
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class EntityAccessBadge
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class ErrorEvent
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class ExclusiveMerge
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class ExclusiveSplit
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Caption { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Holds 15 slots. Lines come in four variants: Default, Error, InsertObject and Selected.
		/// Bezier handles follow the same Default and MouseOver background pattern as connection
		/// points, plus a border and a line slot.
		/// </summary>
		public static class Flow
		{
			public static ColorSchemeColor ArrowHead { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BezierHandleBackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BezierHandleBackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BezierHandleBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BezierHandleLine { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Caption { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CaptionBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CaptionBorder { get; } = new ColorSchemeColor();
			/// <summary>
			/// The error-handling icon has its own background and border, separate from LineError,
			/// which covers the line itself.
			/// </summary>
			public static ColorSchemeColor ErrorHandlingIconBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ErrorHandlingIconBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineError { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineInsertObject { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SnapLine { get; } = new ColorSchemeColor();
		}
		public static class InheritanceSplit
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Caption { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Loop is the only shape class here with a fourth slot, WhileLabel, besides Background,
		/// Border and Caption.
		/// </summary>
		public static class Loop
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Caption { get; } = new ColorSchemeColor();
			public static ColorSchemeColor WhileLabel { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Hides the top-level ColorScheme.ObleVio within MicroflowEditor. From here the badge
		/// colours must be written as ColorScheme.ObleVio.
		/// </summary>
		public static class ObleVio
		{
			/// <summary>
			/// None of these three names appears in the top-level ObleVio class, so if a path
			/// inside MicroflowEditor resolves to the wrong ObleVio, the result is a compile error
			/// rather than a silent mix-up.
			/// </summary>
			public static ColorSchemeColor SuggestionLine { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SuggestionPoint { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SuggestionPointMouseOver { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Declares Background before Border. MappingEditor.Parameter declares the same two names
		/// in the opposite order, which changes nothing, since each class builds its own objects.
		/// </summary>
		public static class Parameter
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class StartEvent
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Background and Foreground each have a Disabled variant. There are no hover slots.
		/// </summary>
		public static class Usage
		{
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Foreground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ForegroundDisabled { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// The variable name has three foregrounds (Default, Disabled and Highlight) and a
		/// highlight background, while the type has only a foreground and its disabled form, with
		/// no highlight.
		/// </summary>
		public static class Variable
		{
			public static ColorSchemeColor NameBackgroundHighlight { get; } = new ColorSchemeColor();
			public static ColorSchemeColor NameForegroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor NameForegroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor NameForegroundHighlight { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TypeForeground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TypeForegroundDisabled { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Inside MappingEditor, Background means the property declared here, so the top-level class
	/// must be written as ColorScheme.Background. The nested class Object hides System.Object for
	/// the simple name Object within this class, while the keyword object is unaffected.
	/// </summary>
	public static class MappingEditor
	{
		public static ColorSchemeColor SubtleText { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Arrow { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Connection { get; } = new ColorSchemeColor();
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		public static class Parameter
		{
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Border and Background have the same names as in MappingEditor.Parameter just above but
		/// are separate objects.
		/// </summary>
		public static class Object
		{
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		}
	}

	public static class WorkflowEditor
	{
		/// <summary>
		/// The only slot in WorkflowEditor. Reading it creates just this one object.
		/// </summary>
		public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
	}

	/// <summary>
	/// Badge colours per severity (Error, Recommendation, Warning), each with its own background
	/// and border, plus one shared BadgeText. MicroflowEditor.ObleVio is an unrelated class with
	/// the same simple name.
	/// </summary>
	public static class ObleVio
	{
		/// <summary>
		/// BadgeText is the one text slot shared by all three badge kinds. Each kind has its own
		/// background and border, declared next to each other in the order Error, Recommendation,
		/// Warning.
		/// </summary>
		public static ColorSchemeColor BadgeText { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ErrorBadgeBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor ErrorBadgeBorder { get; } = new ColorSchemeColor();
		public static ColorSchemeColor RecommendationBadgeBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor RecommendationBadgeBorder { get; } = new ColorSchemeColor();
		/// <summary>
		/// Not part of the badge pairs. It and Text.SuppressedPerformanceBotRecommendation are
		/// separate slots with different names.
		/// </summary>
		public static ColorSchemeColor SuppressedBestPracticeBotRecommendationText { get; } = new ColorSchemeColor();
		public static ColorSchemeColor WarningBadgeBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor WarningBadgeBorder { get; } = new ColorSchemeColor();
	}

	public static class ProjectSecurity
	{
		/// <summary>
		/// Holds two slots for incomplete cells, a text and a background.
		/// </summary>
		public static ColorSchemeColor IncompleteCellText { get; } = new ColorSchemeColor();
		public static ColorSchemeColor IncompleteCellBackground { get; } = new ColorSchemeColor();
	}

	public static class ModuleSecurity
	{
		/// <summary>
		/// The only slot in this file with a setter. Code in the same assembly can replace the
		/// object, and anyone who read the property before that keeps the old one. Reading the
		/// property again is the only way to see a replacement.
		/// </summary>
		public static ColorSchemeColor NotUsedCellBackground { get; internal set; } = new ColorSchemeColor();
	}

	public static class ViewAppDialog
	{
		/// <summary>
		/// The QR code has a background and a border, and no other slots in this dialog.
		/// </summary>
		public static ColorSchemeColor QRCodeBackground { get; } = new ColorSchemeColor();
		public static ColorSchemeColor QRCodeBorder { get; } = new ColorSchemeColor();
	}

	public static class SignIn
    {
        /// <summary>
        /// Holds 11 slots. The primary button has Default, MouseOver and Pressed backgrounds and
        /// one text slot. The secondary button has Default and MouseOver backgrounds, a border and
        /// a text slot, and no Pressed state.
        /// </summary>
        public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
        public static ColorSchemeColor TextDefault { get; } = new ColorSchemeColor();
        public static ColorSchemeColor TextHeader { get; } = new ColorSchemeColor();
        public static ColorSchemeColor ButtonBackgroundDefault { get; } = new ColorSchemeColor();
        public static ColorSchemeColor ButtonBackgroundMouseOver { get; } = new ColorSchemeColor();
        public static ColorSchemeColor ButtonBackgroundPressed { get; } = new ColorSchemeColor();
        public static ColorSchemeColor ButtonTextDefault { get; } = new ColorSchemeColor();
        public static ColorSchemeColor SecondaryButtonBackgroundDefault { get; } = new ColorSchemeColor();
        public static ColorSchemeColor SecondaryButtonBackgroundMouseOver { get; } = new ColorSchemeColor();
        public static ColorSchemeColor SecondaryButtonBorderDefault { get; } = new ColorSchemeColor();
        public static ColorSchemeColor SecondaryButtonTextDefault { get; } = new ColorSchemeColor();
    }

	/// <summary>
	/// Holds no slots directly, only nested classes. Reading Controls.Button.TextDefault therefore
	/// initialises Controls.Button and creates its 11 objects, but no object of
	/// Controls.PrimaryButton or any other sibling.
	/// </summary>
	public static class Controls
	{
		public static class Button
		{
			/// <summary>
			/// Backgrounds and borders each have Default, Disabled, MouseDown and MouseOver states,
			/// and text has Default and Disabled.
			/// </summary>
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
			/// <summary>
			/// BorderIsDefault exists only on Button. PrimaryButton has the same slots without it,
			/// ten in all.
			/// </summary>
			public static ColorSchemeColor BorderIsDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDisabled { get; } = new ColorSchemeColor();
		}

		/// <summary>
		/// Holds ten slots, matching Button except for BorderIsDefault. Code that picks a slot by
		/// button kind can't use the same set of names for both.
		/// </summary>
		public static class PrimaryButton
		{
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDisabled { get; } = new ColorSchemeColor();
		}

		public static class SplitButton
		{
			/// <summary>
			/// Only slots for the drop-down menu are named here. The button face itself has no
			/// slots in this class.
			/// </summary>
			public static ColorSchemeColor MenuBackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuBackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuSeparator { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuTextDefault { get; } = new ColorSchemeColor();
		}

		public static class CheckBox
		{
			/// <summary>
			/// Holds 12 slots. Background and Border each have Default, Disabled, CheckedDefault,
			/// CheckedDisabled and MouseOver, and the mark has Default and Disabled. There is no
			/// slot for a checked box under the mouse.
			/// </summary>
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundCheckedDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundCheckedDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderCheckedDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderCheckedDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MarkDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MarkDisabled { get; } = new ColorSchemeColor();
		}

		public static class CheckBoxList
		{
			/// <summary>
			/// Holds two slots, Background and Border. Inside CheckBoxList, those names mean these
			/// properties.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}

		public static class ComboBox
		{
			/// <summary>
			/// Holds 16 slots. Only the Default and MouseDown backgrounds have an Editable variant,
			/// so an editable combo box under the mouse uses the same BackgroundMouseOver slot as a
			/// non-editable one.
			/// </summary>
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundEditable { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseDownEditable { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor IconDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor IconDisabled { get; } = new ColorSchemeColor();
			/// <summary>
			/// Popup items have hovered and selected backgrounds, while PopupBackground and
			/// PopupBorder cover the popup frame.
			/// </summary>
			public static ColorSchemeColor ItemBackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ItemBackgroundSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PopupBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PopupBorder { get; } = new ColorSchemeColor();
		}

		public static class Common
		{
			/// <summary>
			/// Holds seven slots not tied to a single control kind, covering a disabled background,
			/// the container and selection borders, focus, highlight and disabled text.
			/// </summary>
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderContainer { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderSelection { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Focus { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HighlightBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HighlightText { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDisabled { get; } = new ColorSchemeColor();
		}

		public static class ContextMenu
		{
			/// <summary>
			/// Holds ten slots. Menu items have Default, Selected, MouseOver and MouseDown
			/// backgrounds, and shortcut text has Default and Disabled.
			/// </summary>
			public static ColorSchemeColor Arrow { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CheckMarkBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Separator { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ShortcutDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ShortcutDisabled { get; } = new ColorSchemeColor();
		}

		public static class DateTimePicker
		{
			/// <summary>
			/// Holds 13 slots, all but PopupBorder for the calendar. Calendar button text has five
			/// variants: DisabledAndActive, DisabledAndInactive, Inactive, Selected and Today.
			/// </summary>
			public static ColorSchemeColor CalendarBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarArrowBackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarArrowBackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonBackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonBackgroundSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonBorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonTextDisabledAndActive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonTextDisabledAndInactive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonTextInactive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonTextSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarButtonTextToday { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CalendarHeaderBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PopupBorder { get; } = new ColorSchemeColor();
		}

		public static class Divider
		{
			/// <summary>
			/// The only slot in Divider. Inside this class, Background means this property.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		}

		public static class FlatExpander
		{
			/// <summary>
			/// Holds five slots. The header border has Active, Default and MouseOver, while the
			/// header and content backgrounds each have a single slot.
			/// </summary>
			public static ColorSchemeColor ContentBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBorderActive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBorderMouseOver { get; } = new ColorSchemeColor();
		}

		public static class Grid
		{
			/// <summary>
			/// Holds 11 slots. Inside Controls, Grid means this class, which is unrelated to the
			/// Background.Grid property. The header background has Default, MouseDown and
			/// MouseOver, and cells alternate between two backgrounds.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CellBackgroundAlternate { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CellBackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GridLines { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBackgroundMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderBackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderGridLines { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderResizeHandle { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderSortIcon { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HeaderText { get; } = new ColorSchemeColor();
		}

		public static class GroupBox
		{
			/// <summary>
			/// The only slot in GroupBox.
			/// </summary>
			public static ColorSchemeColor GroupBorder { get; } = new ColorSchemeColor();
		}

		public static class NumericStepper
		{
			/// <summary>
			/// Holds 12 slots. The background has a Disabled state while the border does not. The
			/// buttons have four states, and their glyphs have Default and Disabled.
			/// </summary>
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonGlyphDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonGlyphDisabled { get; } = new ColorSchemeColor();
		}

		public static class ProgressBar
		{
			/// <summary>
			/// Holds three slots, one more than StatusBar.ProgressBar. The two classes share no
			/// objects.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Bar { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}

		public static class RadioButton
		{
			/// <summary>
			/// Holds eight slots, laid out like CheckBox without the checked variants. Background
			/// and Border have Default, Disabled and MouseOver, and the mark has Default and
			/// Disabled.
			/// </summary>
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MarkDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MarkDisabled { get; } = new ColorSchemeColor();
		}

		public static class RadioButtonGroup
		{
			/// <summary>
			/// Holds ten slots. The background has Checked, Default, Disabled and Hovered; the
			/// border and the text each have Checked, Default and Disabled. The hover state is
			/// spelled Hovered here, not MouseOver.
			/// </summary>
			public static ColorSchemeColor BackgroundChecked { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundHovered { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderChecked { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextChecked { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDisabled { get; } = new ColorSchemeColor();
		}

		public static class ScrollBar
		{
			/// <summary>
			/// Holds ten slots: Background, then three parts, Button, Glyph and Thumb, each in
			/// Default, MouseDown and MouseOver states, 1 + 3 × 3.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GlyphDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GlyphMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GlyphMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ThumbDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ThumbMouseDown { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ThumbMouseOver { get; } = new ColorSchemeColor();
		}

		public static class Spinner
		{
			/// <summary>
			/// The only slot in Spinner.
			/// </summary>
			public static ColorSchemeColor Foreground { get; } = new ColorSchemeColor();
		}

		public static class Splitter
		{
			/// <summary>
			/// Separate from DockControl.Splitter, although both name a splitter background.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
		}

		public static class TabControl
		{
			/// <summary>
			/// Holds ten slots. Tab items have Default, MouseOver and Selected for both background
			/// and border, and Default and Selected for text. The page and the control frame each
			/// have one slot.
			/// </summary>
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemBackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemBackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemBackgroundSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemBorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemBorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemBorderSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemTextDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabItemTextSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TabPageBackground { get; } = new ColorSchemeColor();
		}

		public static class TextBox
		{
			/// <summary>
			/// Holds eight slots. The background has Default, ReadOnly and MouseOver, with no
			/// Disabled variant. The border has Default and MouseOver, and text selection has its
			/// own text and highlight slots.
			/// </summary>
			public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundReadOnly { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SelectionText { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SelectionHighlight { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Watermark { get; } = new ColorSchemeColor();
		}

		public static class TextEditor
		{
			/// <summary>
			/// Holds nine slots: a background and eight text kinds (Default, Error, Function,
			/// Identifier, Keyword, Literal, RuntimeToken and Variable).
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextError { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextFunction { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextIdentifier { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextKeyword { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextLiteral { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextRuntimeToken { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TextVariable { get; } = new ColorSchemeColor();
			/// <summary>
			/// Inside AutoCompletionList, Background, Text and Border mean these properties and
			/// hide the top-level classes. Its five slots are separate from the TextEditor slots
			/// above.
			/// </summary>
			public static class AutoCompletionList
			{
				public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
				public static ColorSchemeColor ItemBackground { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Selection { get; } = new ColorSchemeColor();
			}
		}

		public static class ToolBar
		{
			/// <summary>
			/// Inside ToolBar, Button and RadioButton mean the nested classes below, so
			/// Controls.Button and Controls.RadioButton must be written out in full from here.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Separator { get; } = new ColorSchemeColor();
			/// <summary>
			/// Holds seven slots. Background and Border each have Default, MouseDown and MouseOver,
			/// with one Text slot and no Disabled state.
			/// </summary>
			public static class Button
			{
				public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderMouseDown { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
			}
			/// <summary>
			/// Four kinds, Action, Default, Error and Warning, each have a Background slot and a
			/// Border slot, making eight. There are no hover or text slots.
			/// </summary>
			public static class CheckButton
			{
				public static ColorSchemeColor BackgroundAction { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundError { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundWarning { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderAction { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderError { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderWarning { get; } = new ColorSchemeColor();
			}
			public static class Label
			{
				/// <summary>
				/// The only slot in ToolBar.Label. Inside this class, Text means this property.
				/// </summary>
				public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
			}
			/// <summary>
			/// Holds 11 slots. Background and Border each have Checked, Default, Disabled and
			/// DisabledAndChecked. Text has Checked, Default and DisabledAndChecked, but no plain
			/// Disabled.
			/// </summary>
			public static class RadioButton
			{
				public static ColorSchemeColor BackgroundChecked { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundDisabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundDisabledAndChecked { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderChecked { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderDisabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderDisabledAndChecked { get; } = new ColorSchemeColor();
				public static ColorSchemeColor TextChecked { get; } = new ColorSchemeColor();
				public static ColorSchemeColor TextDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor TextDisabledAndChecked { get; } = new ColorSchemeColor();
			}
			public static class SearchBox
			{
				/// <summary>
				/// Holds four slots. The border has Default and MouseOver, and the button has only
				/// a MouseOver slot.
				/// </summary>
				public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BorderMouseOver { get; } = new ColorSchemeColor();
				public static ColorSchemeColor ButtonMouseOver { get; } = new ColorSchemeColor();
			}
		}

		public static class Tree
		{
			/// <summary>
			/// Holds six slots. Root and child nodes have separate backgrounds, and an inactive
			/// selection has its own border and text.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ChildNodeBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor InactiveSelectionBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor InactiveSelectionText { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LevelIndicator { get; } = new ColorSchemeColor();
			public static ColorSchemeColor RootNodeBackground { get; } = new ColorSchemeColor();
		}

		public static class ImageSelector
		{
			/// <summary>
			/// Holds two slots. The empty state has its own background, as Toolbox.Preview does.
			/// </summary>
			public static ColorSchemeColor ImageBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ImageBackgroundEmpty { get; } = new ColorSchemeColor();
		}

		/// <summary>
		/// Inside ActionButton, the nested classes Background, Border and Text hide the top-level
		/// classes of those names. PageEditor's ActionButton slots under Background, Border and
		/// Text are separate objects.
		/// </summary>
		public static class ActionButton
		{
			public static class Background
			{
				/// <summary>
				/// Background and Border each have Default, Disabled, Focus and MouseOver, while
				/// Text has only Default and Disabled.
				/// </summary>
				public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Disabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Focus { get; } = new ColorSchemeColor();
				public static ColorSchemeColor MouseOver { get; } = new ColorSchemeColor();
			}
			public static class Border
			{
				public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Disabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Focus { get; } = new ColorSchemeColor();
				public static ColorSchemeColor MouseOver { get; } = new ColorSchemeColor();
			}
			public static class Text
			{
				public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Disabled { get; } = new ColorSchemeColor();
			}
		}

		public static class Toggle
		{
			/// <summary>
			/// Holds seven slots: Focus, plus On and Off each in Default, Disabled and MouseOver.
			/// Background has the same six On/Off slots but no Focus.
			/// </summary>
			public static class Border
			{
				public static ColorSchemeColor Focus { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OnMouseOver { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OffMouseOver { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OffDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OffDisabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OnDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OnDisabled { get; } = new ColorSchemeColor();
			}
			public static class Background
			{
				public static ColorSchemeColor OffDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OffDisabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OnDefault { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OnDisabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OnMouseOver { get; } = new ColorSchemeColor();
				public static ColorSchemeColor OffMouseOver { get; } = new ColorSchemeColor();
			}
			public static class Thumb
			{
				/// <summary>
				/// The thumb has Default, Disabled and MouseOver, with no On/Off split, so the
				/// thumb looks the same in both positions unless the code drawing it chooses
				/// otherwise.
				/// </summary>
				public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
				public static ColorSchemeColor Disabled { get; } = new ColorSchemeColor();
				public static ColorSchemeColor MouseOver { get; } = new ColorSchemeColor();
			}
		}
	}

	public static class MxDock
	{
		/// <summary>
		/// Inside MxDock, Background, Border and Text mean the nested classes. Buttons have
		/// Default, Hover and Pressed, and menus have a plain slot plus Hover and Pressed.
		/// </summary>
		public static class Background
		{
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Menu { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuPressed { get; } = new ColorSchemeColor();
		}
		public static class Border
		{
			public static ColorSchemeColor Menu { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuSeparator { get; } = new ColorSchemeColor();
		}
		public static class Text
		{
			/// <summary>
			/// Holds eight slots. Menu text and shortcut text each have a Disabled variant, and the
			/// separator has a text slot here as well as a border slot under MxDock.Border.
			/// </summary>
			public static ColorSchemeColor Menu { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuSeparator { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuShortcut { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MenuShortcutDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor UserProfilePrimary { get; } = new ColorSchemeColor();
			public static ColorSchemeColor UserProfileSecondary { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Link { get; } = new ColorSchemeColor();
		}
	}

	public static class Notification
	{
		/// <summary>
		/// Holds 11 slots. Primary and secondary buttons each have Default, Disabled, Hover and
		/// Pressed, and the close button has Hover and Pressed. Inside Notification, Background,
		/// Border and Text mean the nested classes.
		/// </summary>
		public static class Background
		{
			public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PrimaryButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PrimaryButtonDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PrimaryButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PrimaryButtonPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SecondaryButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SecondaryButtonDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SecondaryButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SecondaryButtonPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CloseButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CloseButtonPressed { get; } = new ColorSchemeColor();
		}
		public static class Border
		{
			/// <summary>
			/// Only the secondary button has border slots, in Default and Disabled. The primary
			/// button has none.
			/// </summary>
			public static ColorSchemeColor SecondaryButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SecondaryButtonDisabled { get; } = new ColorSchemeColor();
		}
		public static class Text
		{
			/// <summary>
			/// Holds five slots. One ButtonDefault text serves both button kinds, while the
			/// Disabled text is split into primary and secondary. Message and Header are separate
			/// from Text.NotificationMessage and Text.NotificationHeader.
			/// </summary>
			public static ColorSchemeColor Message { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Header { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PrimaryButtonDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SecondaryButtonDisabled { get; } = new ColorSchemeColor();
		}
	}

	public static class Dashboard
	{
		public static class Background
		{
			/// <summary>
			/// Holds seven slots. Buttons have Default and MouseOver, and the page, content,
			/// thumbnail, spinner and starting-point areas each have one.
			/// </summary>
			public static ColorSchemeColor Page { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Content { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Thumbnail { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Spinner { get; } = new ColorSchemeColor();
			public static ColorSchemeColor StartingPoint { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonMouseOver { get; } = new ColorSchemeColor();
		}
		public static class Border
		{
			/// <summary>
			/// Holds two slots, Default and Selected.
			/// </summary>
			public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Selected { get; } = new ColorSchemeColor();
		}
		public static class Text
		{
			/// <summary>
			/// Holds four slots. Titles have a Default and a Light variant.
			/// </summary>
			public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TitleDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TitleLight { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Button { get; } = new ColorSchemeColor();
		}
	}

	public static class AppSelector
	{
		/// <summary>
		/// Holds 22 slots. Grid rows have Default and Selection, and buttons come in plain, Primary
		/// and Secondary sets, each with Default, Pressed and Hover.
		/// </summary>
		public static class Background
		{
			public static ColorSchemeColor AppsGridSelection { get; } = new ColorSchemeColor();
			public static ColorSchemeColor AppsGridHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Blur { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BranchLinesGrid { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BranchLinesGridHeader { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BranchLinesGridRowDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BranchLinesGridRowSelection { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPrimaryDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPrimaryPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPrimaryHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
			public static ColorSchemeColor EmptyState { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LeftSidePanel { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Warning { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SearchBox { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SlideInPanel { get; } = new ColorSchemeColor();
		}
		public static class Border
		{
			/// <summary>
			/// Holds eight slots. Only the secondary button has borders, in Default, Hover and
			/// Pressed. The search box has only a MouseOver border here.
			/// </summary>
			public static ColorSchemeColor BranchLinesGrid { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BranchLinesGridRowDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BranchLinesGridRowSelection { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SearchBoxMouseOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Warning { get; } = new ColorSchemeColor();
		}
		public static class Text
		{
			/// <summary>
			/// Holds 11 slots. The secondary button has text for Hover and Pressed but none for its
			/// default state, and there are three header levels.
			/// </summary>
			public static ColorSchemeColor Button { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPrimary { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSecondaryPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
			public static ColorSchemeColor EmptyState { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GridHeader { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Header1 { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Header2 { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Header3 { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Warning { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Inside DomainModelEditor, the nested class Attribute hides System.Attribute for the simple
	/// name Attribute, so that type must be written as System.Attribute here.
	/// </summary>
	public static class DomainModelEditor
	{
		public static class Annotation
		{
			/// <summary>
			/// Holds six slots. The border has Default and Selected, and the resize handle has a
			/// background and a border.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ResizeHandleBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ResizeHandleBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		}
		public static class Association
		{
			/// <summary>
			/// Holds 13 slots. The line has Default, Dragging, Remote and Selected; the connection
			/// point has hovered background and border plus a Selected slot; and there are two
			/// delete outlines, NoReferences and References.
			/// </summary>
			public static ColorSchemeColor CaptionBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CaptionBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CaptionText { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ConnectionPointMouseOverBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ConnectionPointMouseOverBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ConnectionPointSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineDragging { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineRemote { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LineSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor OutlineDeleteNoReferences { get; } = new ColorSchemeColor();
			public static ColorSchemeColor OutlineDeleteReferences { get; } = new ColorSchemeColor();
			public static ColorSchemeColor OneWayNavigableIndicator { get; } = new ColorSchemeColor();
		}
		public static class Attribute
		{
			/// <summary>
			/// Holds two slots, Selection and Text. Entity has slots with the same two names, as
			/// separate objects.
			/// </summary>
			public static ColorSchemeColor Selection { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		}
		public static class DragSelection
		{
			/// <summary>
			/// Same names as MicroflowEditor.DragSelection, but separate objects.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
		}
		public static class Entity
		{
			/// <summary>
			/// Holds 13 slots. Four entity kinds, NonPersistable, Persistable, Remote and View,
			/// each have a Background and a Border slot, next to the generalization label pair,
			/// CrudInactive, Selection and Text.
			/// </summary>
			public static ColorSchemeColor CrudInactive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GeneralizationLabelBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor GeneralizationLabelText { get; } = new ColorSchemeColor();
			public static ColorSchemeColor NonPersistableBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor NonPersistableBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PersistableBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PersistableBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor RemoteBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor RemoteBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ViewBackground { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ViewBorder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Selection { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		}
	}

	public static class PageEditor
	{
		/// <summary>
		/// Holds 40 slots. Inside PageEditor, Background means this class, so Background.Page
		/// resolves here, while Background.Default fails to compile and has to be written
		/// ColorScheme.Background.Default.
		/// </summary>
		public static class Background
		{
			public static ColorSchemeColor TopBarData { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TopBarStandard { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Page { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Container { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Shade { get; } = new ColorSchemeColor();
			/// <summary>
			/// Eight button background kinds: Default, Inverse, Primary, Info, Success, Warning,
			/// Danger and Grey, plus ButtonIcon. The text slots further down cover Default and
			/// Inverse as ButtonDefault and ButtonInverse and the rest as PrimaryButton through
			/// DangerButton, with no text for Grey.
			/// </summary>
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonInverse { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonPrimary { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonInfo { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonSuccess { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonWarning { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDanger { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonGrey { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonIcon { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ReadOnly { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ControlBarButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor EditableCaption { get; } = new ColorSchemeColor();
			/// <summary>
			/// The create-page dialog has a header, a footer, tabs with Hover and Active variants,
			/// and lists and items for categories and templates.
			/// </summary>
			public static ColorSchemeColor CreatePageDialogHeader { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageDialogFooter { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTab { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTabHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTabActive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategoryItem { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategoriesList { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTemplatesList { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTemplateItem { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ConditionalVisibility { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelector { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelectorSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelectorButtonSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LayoutGridSelector { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LayoutGridSelectorSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DarkOverlay { get; } = new ColorSchemeColor();
			public static ColorSchemeColor HighlightOverlay { get; } = new ColorSchemeColor();
			public static ColorSchemeColor NormalPlaceholder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor MainPlaceholder { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DocumentHeader { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DanglingArgumentError { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ActionButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ValidationMessage { get; } = new ColorSchemeColor();
		}
		public static class Border
		{
			/// <summary>
			/// Holds 20 slots. Several share a name with a Background slot (ConditionalVisibility,
			/// TableSizeSelector, LayoutGridSelector, ActionButton and ValidationMessage), but the
			/// two sets are separate objects, and their hover and selected variants don't line up
			/// one for one.
			/// </summary>
			public static ColorSchemeColor Widget { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Hover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Select { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ConditionalVisibility { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LayoutGridSelector { get; } = new ColorSchemeColor();
			public static ColorSchemeColor LayoutGridSelectorHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelector { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelectorSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelectorButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DropZone { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Form { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageDialog { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategoryItem { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategoryItemHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategoryItemSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTemplateItem { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTemplateItemSelected { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DragOver { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ActionButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ValidationMessage { get; } = new ColorSchemeColor();
		}
		public static class Breadcrumb
		{
			/// <summary>
			/// Holds two slots. Inside Breadcrumb, Background and Text mean these properties.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		}
		public static class Icon
		{
			/// <summary>
			/// The only slot in Icon.
			/// </summary>
			public static ColorSchemeColor Primary { get; } = new ColorSchemeColor();
		}
		public static class Text
		{
			/// <summary>
			/// Holds 19 slots. Text.Primary and Text.Secondary here are separate from the top-level
			/// ColorScheme.Text.Primary and ColorScheme.Text.Secondary.
			/// </summary>
			public static ColorSchemeColor Primary { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Secondary { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Data { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonDefault { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ButtonInverse { get; } = new ColorSchemeColor();
			public static ColorSchemeColor TableSizeSelector { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ListViewButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTab { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageTabActive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategory { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CreatePageCategoryActive { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ActionButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor ActionButtonDisabled { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DanglingArgumentError { get; } = new ColorSchemeColor();
			public static ColorSchemeColor PrimaryButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor InfoButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor SuccessButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor WarningButton { get; } = new ColorSchemeColor();
			public static ColorSchemeColor DangerButton { get; } = new ColorSchemeColor();
		}
		public static class ThemeSettingsWarning
		{
			/// <summary>
			/// Holds three slots. Inside ThemeSettingsWarning, Background, Border and Text mean
			/// these properties.
			/// </summary>
			public static ColorSchemeColor Background { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Border { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
		}
	}

	/// <summary>
	/// Because the file imports System, this class hides System.Console for every piece of code
	/// inside ColorScheme and its nested classes. Writing to the process console from there needs
	/// the full System.Console.
	/// </summary>
	public static class Console
	{
		public static class Background
		{
			/// <summary>
			/// Holds two background slots, Critical and Separator. The text side has Warning, Error
			/// and Critical, so Critical is the only level with both.
			/// </summary>
			public static ColorSchemeColor Critical { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Separator { get; } = new ColorSchemeColor();
		}
		public static class Text
		{
			public static ColorSchemeColor Warning { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Error { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Critical { get; } = new ColorSchemeColor();
		}
	}

	public static class VersionControl
	{
		/// <summary>
		/// Holds one slot for the conflict status bar.
		/// </summary>
		public static class ConflictStatusBar
		{
			public static ColorSchemeColor ConflictedValue { get; } = new ColorSchemeColor();
		}
		public static class CommitForm
		{
			/// <summary>
			/// The only slot in CommitForm.
			/// </summary>
			public static ColorSchemeColor InfoPanelBackColor { get; } = new ColorSchemeColor();
		}
		/// <summary>
		/// Inside VersionControl, NotificationBar means this class and hides the top-level one,
		/// which has five background kinds where this has two, Conflict and Success.
		/// </summary>
		public static class NotificationBar
		{
			public static ColorSchemeColor BackgroundConflict { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BackgroundSuccess { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderConflict { get; } = new ColorSchemeColor();
			public static ColorSchemeColor BorderSuccess { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Text { get; } = new ColorSchemeColor();
			/// <summary>
			/// Same two names as NotificationBar.CloseButton, but separate objects.
			/// </summary>
			public static class CloseButton
			{
				public static ColorSchemeColor BackgroundMouseDown { get; } = new ColorSchemeColor();
				public static ColorSchemeColor BackgroundMouseOver { get; } = new ColorSchemeColor();
			}
		}
		/// <summary>
		/// Background and Text are nested classes here, each with a single BranchCreation slot.
		/// Inside Revisions they hide the top-level classes of those names.
		/// </summary>
		public static class Revisions
		{
			public static class Background
			{
				public static ColorSchemeColor BranchCreation { get; } = new ColorSchemeColor();
			}
			public static class Text
			{
				public static ColorSchemeColor BranchCreation { get; } = new ColorSchemeColor();
			}
		}
	}

	public static class Survey
	{
		/// <summary>
		/// Holds four slots. The close button has only Hover and Pressed backgrounds.
		/// </summary>
		public static class Background
		{
			public static ColorSchemeColor Default { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CloseButtonHover { get; } = new ColorSchemeColor();
			public static ColorSchemeColor CloseButtonPressed { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Separator { get; } = new ColorSchemeColor();
		}
	}

	public static class ConsumedRestService
	{
		/// <summary>
		/// One slot per HTTP method name, Get, Post, Put, Patch and Delete. Any other method has no
		/// slot here until one is declared.
		/// </summary>
		public static class Method
		{
			public static ColorSchemeColor Get { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Post { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Put { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Patch { get; } = new ColorSchemeColor();
			public static ColorSchemeColor Delete { get; } = new ColorSchemeColor();
		}
	}
}
