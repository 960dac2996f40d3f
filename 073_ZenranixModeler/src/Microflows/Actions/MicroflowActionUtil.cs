/*
 * Helpers for microflow actions: looking up variables and their entities in an action's scope,
 * drawing a row of status icons in an action's box, finding entity event handlers that apply to an
 * action, and building a menu that opens their microflows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using EventHandler = Zenranix.Modeler.DomainModels.EventHandler;

namespace Zenranix.Modeler.Microflows.Actions;

internal static class MicroflowActionUtil
{
	public static Variable FindVariable(this MicroflowAction action, string variableName)
	{
		// Returns null when no scope variable has that name; if names repeat, the first match
		// wins.
		return action.ScopeVariables.FirstOrDefault(v => v.Name == variableName);
	}

	public static IEntity FindEntityOfVariableType(this MicroflowAction action, string variableName)
	{
		// Looks up the variable by name, then resolves the entity identified by its data type's
		// entity id relative to the action.
		return FindVariable(action, variableName).Apply(v => IdentifierUtil.Resolve<IEntity>(v.DataType.EntityId, action));
	}

	private static readonly Image imgCommit = Icons.MicroflowActionHasCommit_Unscaled;
	private static readonly Image imgRefresh = Icons.Sync_Unscaled;
	private static readonly Image activeEvents = Icons.EventsActive_Unscaled;
	private static readonly Image withoutEvents = Icons.EventsNone_Unscaled;

	public static void DrawImages(Graphics graphics, Rectangle rect,
		bool commit, bool noEvents, IEnumerable<EventHandler> applicableEventHandlers, bool refreshInClient)
	{
		var images = GetImages(commit, noEvents, applicableEventHandlers, refreshInClient);

		// Icons are placed right to left, starting 8 pixels in from the right edge, and x shrinks
		// by each width before drawing. With 16-pixel icons and rect.Right 200, the first icon
		// lands at 176 and the second at 160.
		int x = rect.Right - 8;
		foreach (var img in images)
		{
			graphics.DrawImage(img, new Point(x -= img.Width, rect.Top + 1));
		}
	}

	/// <summary>
	/// The yield order is events, refresh, commit, so the events icon is drawn rightmost and commit
	/// leftmost.
	/// </summary>
	private static IEnumerable<Image> GetImages(bool commit, bool noEvents,
		IEnumerable<EventHandler> applicableEventHandlers, bool refreshInClient)
	{
		// The no-events flag takes priority: its icon is shown and the handler list is never
		// enumerated.
		if (noEvents)
		{
			yield return withoutEvents;
		}
		else if (applicableEventHandlers.Any())
		{
			yield return activeEvents;
		}

		if (refreshInClient)
		{
			yield return imgRefresh;
		}

		if (commit)
		{
			yield return imgCommit;
		}
	}

	internal static IEnumerable<EventHandler> ComputeApplicableEventHandlers(
		IList<EventType> eventTypes, IEntity entity)
	{
		// Returns an empty sequence when the entity is null or no event types are given.
		if (entity == null || !eventTypes.Any())
		{
			return Enumerable.Empty<EventHandler>();
		}

		// The entity's generalizations and specializations are combined into one set, so handlers
		// anywhere in the inheritance chain count and the entity itself appears once.
		var unifiedEntities = entity.GeneralizationsIncludingSelf().ToSet();
		unifiedEntities.AddRange(entity.SpecializationsIncludingSelf());

		return unifiedEntities.SelectMany(relatedEntity =>
			relatedEntity.EventHandlers.Where(ev => eventTypes.Contains(ev.Event)));
	}

	public static void AddGoToEventMenu(List<MenuItemModel> menuItems,
		IEnumerable<EventHandler> applicableEventHandlers)
	{
		var submenuItems = new List<MenuItemModel>();

		foreach (var ev in applicableEventHandlers)
		{
			var microflow = ev.Microflow;
			// Handlers without a microflow get no menu entry.
			if (microflow != null)
			{
				var text = $"{ev.Moment} {ev.Event.ToString().ToLowerInvariant()} microflow ({microflow.Identifier})";
				submenuItems.Add(new ActionMenuItemModel(text,
					() => DocumentUtil.Edit(microflow, new FocusInfo())));
			}
		}

		// The separator and submenu are always added; the submenu is disabled when no handler
		// produced an entry.
		menuItems.Add(new SeparatorMenuItemModel(""));
		menuItems.Add(new SubMenuItemModel("Go to event microflow", submenuItems,
			enabled: submenuItems.Any()));
	}
}
