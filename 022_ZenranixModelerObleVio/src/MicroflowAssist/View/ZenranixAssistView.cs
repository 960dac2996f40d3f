/*
 * Canvas layer that draws assist suggestion points and handles their mouse input. Each draw asks
 * the provider for suggestion point views at the mouse, drops the hover highlight if its point is
 * gone, then draws the views and the highlight. Mouse moves update the highlight only while the
 * container is idle and no drag is under way, and a click on a point highlights it and opens its
 * suggestions menu. The view subscribes to provider status changes on construction, and Dispose
 * unsubscribes and disposes the provider.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	public class ZenranixAssistView : IZenranixAssistView
	{
		private readonly IZenranixAssistViewContainer viewContainer;
		private readonly ISuggestionsProvider suggestionsProvider;
		private readonly IAssistStatusReporter assistStatusReporter;
		
		/// <summary>
		/// Null when nothing is hovered; setting or clearing it invalidates the container, so the
		/// canvas redraws.
		/// </summary>
		private HoveredState hoveredState;
		/// <summary>
		/// Set on drag-over and cleared on drop; while it is set, mouse moves leave the highlight
		/// unchanged.
		/// </summary>
		private bool isDragging;

		internal ZenranixAssistView(IZenranixAssistViewContainer viewContainer, ISuggestionsProvider suggestionsProvider, IAssistStatusReporter assistStatusReporter)
		{
			this.viewContainer = viewContainer;
			this.suggestionsProvider = suggestionsProvider;
			this.assistStatusReporter = assistStatusReporter;

			// Removed again in Dispose.
			this.suggestionsProvider.AssistServiceStateUpdated += ZenranixAssistStateChanged;
		}

		public void Draw(Graphics graphics)
		{
			if (!viewContainer.ShowSuggestionPoints)
			{
				return;
			}
			
			Common.Location mouseLocation = viewContainer.MouseLocation;
			var suggestionPointViews = suggestionsProvider.GetSuggestionPoints(mouseLocation);

			// Runs before drawing, so a highlight whose point is no longer offered is not drawn.
			RemoveHoveredStateForDeletedFlows(suggestionPointViews);

			foreach (var view in suggestionPointViews)
			{
				view.Draw(graphics);
			}

			// Drawn last, on top of the points.
			hoveredState?.Draw(graphics);
		}

		public void OnDragOver()
		{
			isDragging = true;
		}
		
		public void OnDragDrop()
		{
			isDragging = false;
		}

		public void MouseMove(Point location)
		{
			// Hover is not updated while the container is busy or a drag is under way.
			if (!viewContainer.IsIdle || isDragging)
			{
				return;
			}
			
			var hoveredSuggestionPointView = GetHoveredSuggestionPointView(location);
			AddOrUpdateHoveredState(hoveredSuggestionPointView);
		}

		public bool CanHandleClick(Point location)
		{
			if (!viewContainer.IsIdle)
			{
				return false;
			}

			// Uses the same hit test as the click itself, so a claimed click always has a target
			// point.
			return GetHoveredSuggestionPointView(location) != null;
		}

		public void MouseClick(Point location)
		{
			if (!viewContainer.IsIdle)
			{
				return;
			}
			
			var selectedSuggestionPointView = GetHoveredSuggestionPointView(location);
			if (selectedSuggestionPointView != null)
			{
				AddOrUpdateHoveredState(selectedSuggestionPointView);
				ShowAssistContextMenu(selectedSuggestionPointView, location);
			}
		}

		private ISuggestionPointView GetHoveredSuggestionPointView(Point location)
		{
			// Queries points for the given location; when several views are hit, the first one
			// wins.
			return suggestionsProvider.GetSuggestionPoints(location).FirstOrDefault(x => x.IsHovered(location));
		}

		private void AddOrUpdateHoveredState(ISuggestionPointView hoveredSuggestionPointView)
		{
			if (hoveredSuggestionPointView == null)
			{
				RemoveHoveredState();
				return;
			}
			
			if (hoveredState != null)
			{
				// Same suggestion point: nothing changes and no redraw is requested.
				if (hoveredState.IsOwnerOf(hoveredSuggestionPointView))
				{
					return;
				}
				RemoveHoveredState();
			}

			hoveredState = new HoveredState(hoveredSuggestionPointView);
			viewContainer.Invalidate();
		}

		private void RemoveHoveredStateForDeletedFlows(IReadOnlyList<ISuggestionPointView> suggestionPointViews)
		{
			if (hoveredState != null && !suggestionPointViews.Any(x => hoveredState.IsOwnerOf(x)))
			{
				RemoveHoveredState();
			}
		}

		private void RemoveHoveredState()
		{
			// The guard keeps repeated removals from invalidating more than once.
			if (hoveredState != null)
			{
				hoveredState = null;
				viewContainer.Invalidate();
			}
		}

		private void ShowAssistContextMenu(ISuggestionPointView selectedSuggestionPointView,
			Point location)
		{
			var suggestionsContextMenu = suggestionsProvider.CreateSuggestionsContextMenu(selectedSuggestionPointView);
			// The provider can return null, and then no menu is shown.
			if (suggestionsContextMenu != null)
			{
				viewContainer.ShowContextMenu(suggestionsContextMenu, location);
			}
		}

		private void ZenranixAssistStateChanged(AssistServiceStatus state)
		{
			// Status changes update the reporter caption and request a redraw.
			assistStatusReporter.SetStatus(state.GetCaption());
			viewContainer.Invalidate();
		}

		public void Dispose()
		{
			// Clears the highlight, then detaches the handler before disposing the provider, so
			// the provider keeps no reference to this view.
			RemoveHoveredState();
			suggestionsProvider.AssistServiceStateUpdated -= ZenranixAssistStateChanged;
			suggestionsProvider.Dispose();
		}
	}
}
