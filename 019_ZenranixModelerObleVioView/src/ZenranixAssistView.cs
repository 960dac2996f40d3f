/*
 * Draws assist suggestion points over the editor and turns mouse movement and clicks on them into
 * a hover highlight and a suggestions context menu. Suggestion point views are fetched again from
 * the provider on every draw, move and click. The single hover state is tracked by the suggestion
 * point it belongs to. It is registered with the animation renderer manager while it exists and is
 * torn down when the pointer leaves, the point disappears or the view is disposed. Provider status
 * changes update the status reporter and trigger a repaint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.Utility;
using Location = Zenranix.Modeler.Common.Location;

namespace Zenranix.Modeler.ObleVio.View
{
	public class ZenranixAssistView : IZenranixAssistView
	{
		private readonly IZenranixAssistViewContainer viewContainer;
		private readonly ISuggestionsProvider suggestionsProvider;
		private readonly IAnimationRendererManager animationRendererManager;
		private readonly IAssistStatusReporter assistStatusReporter;
		private readonly IAnimator animator;
		private HoveredState? hoveredState;

		internal ZenranixAssistView(
			IZenranixAssistViewContainer viewContainer,
			ISuggestionsProvider suggestionsProvider,
			IAnimationRendererManager animationRendererManager,
			IAssistStatusReporter assistStatusReporter,
			IAnimator animator)
		{
			this.viewContainer = viewContainer;
			this.suggestionsProvider = suggestionsProvider;
			this.animationRendererManager = animationRendererManager;
			this.assistStatusReporter = assistStatusReporter;
			this.animator = animator;
			// The handler is attached before Initialize, so status updates raised synchronously
			// during initialization reach it.
			this.suggestionsProvider.AssistServiceStateUpdated += this.ZenranixAssistStateChanged;

			this.suggestionsProvider.Initialize();
		}

		public void Draw(Graphics graphics)
		{
			// When suggestion points are hidden, drawing stops here, which also skips the stale
			// hover cleanup below.
			if (!this.viewContainer.ShowSuggestionPoints)
			{
				return;
			}

			var location = this.viewContainer.MouseLocation;
			var suggestionPointViews = this.suggestionsProvider.GetSuggestionPoints(location);

			// Remove hovered state if flows belonging to the hovered point no longer exist
			this.RemoveHoveredStateForDeletedFlows(suggestionPointViews);

			foreach (var suggestionPointView in suggestionPointViews)
			{
				suggestionPointView.Draw(graphics);
			}
		}

		public void MouseMove(Point location)
		{
			// Hover tracking only runs when the container reports idle.
			if (!this.viewContainer.IsIdle)
			{
				return;
			}

			var hoveredSuggestionPointView = this.GetHoveredSuggestionPointView(location);
			this.AddOrUpdateHoveredState(hoveredSuggestionPointView);
		}

		/// <summary>
		/// Uses the same checks as MouseClick, so a click is only claimed where MouseClick would
		/// act on a suggestion point.
		/// </summary>
		public bool CanHandleClick(Point location) => this.viewContainer.IsIdle &&
			this.GetHoveredSuggestionPointView(location) != null;

		public void MouseClick(Point location)
		{
			if (!this.viewContainer.IsIdle)
			{
				return;
			}

			var hoveredSuggestionPointView = this.GetHoveredSuggestionPointView(location);

			if (hoveredSuggestionPointView != null)
			{
				// Setting the hover state first highlights the point even if no mouse move came
				// before the click.
				this.AddOrUpdateHoveredState(hoveredSuggestionPointView);
				this.ShowAssistContextMenu(hoveredSuggestionPointView, location);
			}
		}

		private ISuggestionPointView? GetHoveredSuggestionPointView(Point location)
		{
			return this.suggestionsProvider.GetSuggestionPoints((Location) location)
				.FirstOrDefault(x => x.IsHovered((Location) location));
		}

		private void AddOrUpdateHoveredState(ISuggestionPointView? hoveredSuggestionPointView)
		{
			if (hoveredSuggestionPointView == null)
			{
				this.RemoveHoveredState();
				return;
			}

			// If the same suggestion point is still hovered, the running animation is kept;
			// otherwise the old state is removed before a new one starts.
			if (this.hoveredState != null)
			{
				if (this.hoveredState.IsOwnerOf(hoveredSuggestionPointView))
				{
					return;
				}

				this.RemoveHoveredState();
			}

			// This view keeps ownership of the state and disposes it later in RemoveHoveredState.
			this.hoveredState = new HoveredState(hoveredSuggestionPointView, this.animator);
			this.animationRendererManager.RegisterExternallyOwnedRenderer(this.hoveredState);
			this.viewContainer.Invalidate();
		}

		private void RemoveHoveredStateForDeletedFlows(IReadOnlyList<ISuggestionPointView> suggestionPointViews)
		{
			if (this.hoveredState != null && 
				!suggestionPointViews.Any(x => this.hoveredState.IsOwnerOf(x)))
			{
				this.RemoveHoveredState();
			}
		}

		private void RemoveHoveredState()
		{
			if (this.hoveredState != null)
			{
				// The state is unregistered from the manager, then disposed and cleared, and a
				// repaint removes the highlight.
				this.animationRendererManager.UnregisterExternallyOwnedRenderer(this.hoveredState);
				this.hoveredState.Dispose();
				this.hoveredState = null;
				this.viewContainer.Invalidate();
			}
		}

		private void ShowAssistContextMenu(ISuggestionPointView selectedSuggestionPointView, Point location)
		{
			var contextMenuStrip =
				this.suggestionsProvider.CreateSuggestionsContextMenu(selectedSuggestionPointView);

			// The provider may return no menu, and in that case nothing is shown.
			if (contextMenuStrip != null)
			{
				this.viewContainer.ShowContextMenu(contextMenuStrip, (Location) location);
			}
		}

		private void ZenranixAssistStateChanged(AssistServiceStatus state)
		{
			// Each status change updates the status caption and triggers a repaint.
			this.assistStatusReporter.SetStatus(state.GetCaption());
			this.viewContainer.Invalidate();
		}

		/// <summary>
		/// The view owns the provider: it clears the hover state, detaches its handler and then
		/// disposes the provider.
		/// </summary>
		public void Dispose()
		{
			this.RemoveHoveredState();
			this.suggestionsProvider.AssistServiceStateUpdated -= this.ZenranixAssistStateChanged;
			this.suggestionsProvider.Dispose();
		}
	}
}
