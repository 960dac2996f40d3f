/*
 * Connects the assist suggestion points to the canvas: it draws them, tracks which one is under
 * the mouse, and opens the suggestions context menu on click. The constructor subscribes to status
 * updates from the suggestions provider before initialising it, and Dispose unsubscribes and then
 * disposes the provider. At most one hover highlight exists at a time. It is registered with the
 * animation renderer manager, replaced when another point is hovered, and removed when the mouse
 * leaves every point, when its point disappears during a redraw, or on dispose. Mouse handling
 * acts only while the container is idle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public class ZenranixAssistView : IZenranixAssistView
    {
        private readonly IZenranixAssistViewContainer viewContainer;
        private readonly ISuggestionsProvider suggestionsProvider;
        private readonly IAnimationRendererManager animationRendererManager;
        private readonly IAssistStatusReporter assistStatusReporter;
        private readonly IAnimator animator;
        /// <summary>
        /// Null when nothing is hovered; otherwise it is registered with the animation renderer
        /// manager and must be unregistered and disposed through RemoveHoveredState.
        /// </summary>
        private HoveredState hoveredState;

        internal ZenranixAssistView(
            IZenranixAssistViewContainer viewContainer,
            ISuggestionsProvider suggestionsProvider,
            IAnimationRendererManager animationRendererManager,
            IAssistStatusReporter assistStatusReporter,
            IAnimator animator
        )
        {
            this.viewContainer = viewContainer;
            this.suggestionsProvider = suggestionsProvider;
            this.animationRendererManager = animationRendererManager;
            this.assistStatusReporter = assistStatusReporter;
            this.animator = animator;

            // Subscribing before Initialize means any status raised while initialising still
            // reaches the handler.
            this.suggestionsProvider.AssistServiceStateUpdated += ZenranixAssistStateChanged;
            this.suggestionsProvider.Initialize();
        }

        public void Draw(Graphics graphics)
        {
            if (!viewContainer.ShowSuggestionPoints)
            {
                return;
            }

            var mouseLocation = viewContainer.MouseLocation;
            IReadOnlyList<ISuggestionPointView> suggestionPointViews = suggestionsProvider.GetSuggestionPoints(mouseLocation);
            // Drawing also cleans up: if the hovered point is no longer among the current points,
            // its highlight is dropped.
            RemoveHoveredStateForDeletedFlows(suggestionPointViews);

            foreach (ISuggestionPointView view in suggestionPointViews)
            {
                view.Draw(graphics);
            }
        }

        public void MouseMove(Point location)
        {
            if (!viewContainer.IsIdle)
            {
                return;
            }

            ISuggestionPointView hoveredSuggestionPointView = GetHoveredSuggestionPointView(location);
            AddOrUpdateHoveredState(hoveredSuggestionPointView);
        }

        public bool CanHandleClick(Point location)
        {
            if (!viewContainer.IsIdle)
            {
                return false;
            }

            return GetHoveredSuggestionPointView(location) != null;
        }

        public void MouseClick(Point location)
        {
            if (!viewContainer.IsIdle)
            {
                return;
            }

            ISuggestionPointView hoveredSuggestionPointView = GetHoveredSuggestionPointView(location);
            if (hoveredSuggestionPointView != null)
            {
                // Sets the highlight for the clicked point before the menu opens, even if no mouse
                // move registered it.
                AddOrUpdateHoveredState(hoveredSuggestionPointView);
                ShowAssistContextMenu(hoveredSuggestionPointView, location);
            }
        }

        /// <summary>
        /// Points are fetched for the mouse position, and the first one that reports a hit wins.
        /// </summary>
        private ISuggestionPointView GetHoveredSuggestionPointView(Point location) =>
            suggestionsProvider.GetSuggestionPoints((Location)location).FirstOrDefault(x => x.IsHovered((Location)location));

        private void AddOrUpdateHoveredState(ISuggestionPointView hoveredSuggestionPointView)
        {
            if (hoveredSuggestionPointView == null)
            {
                RemoveHoveredState();
                return;
            }

            if (hoveredState != null)
            {
                // When the same point is hovered again, the running animation is kept instead of
                // being restarted.
                if (hoveredState.IsOwnerOf(hoveredSuggestionPointView))
                {
                    return;
                }

                RemoveHoveredState();
            }

            hoveredState = new HoveredState(hoveredSuggestionPointView, animator);
            animationRendererManager.RegisterExternallyOwnedRenderer(hoveredState);
            viewContainer.Invalidate();
        }

        private void RemoveHoveredStateForDeletedFlows(IReadOnlyList<ISuggestionPointView> suggestionPointViews)
        {
            // The highlight is also removed when the current list is empty.
            if (hoveredState != null && suggestionPointViews.Any(x => hoveredState.IsOwnerOf(x)) == false)
            {
                RemoveHoveredState();
            }
        }

        private void RemoveHoveredState()
        {
            if (hoveredState != null)
            {
                animationRendererManager.UnregisterExternallyOwnedRenderer(hoveredState);
                hoveredState.Dispose();
                hoveredState = null;
                viewContainer.Invalidate();
            }
        }

        private void ShowAssistContextMenu(ISuggestionPointView selectedSuggestionPointView, Point location)
        {
            SingleUseContextMenuStrip contextMenu = suggestionsProvider.CreateSuggestionsContextMenu(selectedSuggestionPointView);
            // When the provider returns no menu, nothing is shown.
            if (contextMenu != null)
            {
                viewContainer.ShowContextMenu(contextMenu, (Location)location);
            }
        }

        private void ZenranixAssistStateChanged(AssistServiceStatus state)
        {
            // Each status change updates the reporter's caption and repaints the container.
            assistStatusReporter.SetStatus(state.GetCaption());
            viewContainer.Invalidate();
        }

        public void Dispose()
        {
            RemoveHoveredState();
            // Unsubscribing before disposing the provider stops any later status update from
            // reaching this view.
            suggestionsProvider.AssistServiceStateUpdated -= ZenranixAssistStateChanged;
            suggestionsProvider.Dispose();
        }
    }
}
