/*
 * Tree node for a recommendation row or group, whose context menu depends on the row's state.
 * Group rows carry no recommendation and get only the base menu items. Suppressed rows offer only
 * unsuppress. Other rows offer navigation to the cause and usage locations, viewing the
 * recommendation, toggling read state and suppressing. Each action is forwarded to the row model's
 * click handler when one is present.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations;
using Zenranix.Modeler.ObleVio.PerformanceBot.View.Utils;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations
{
    internal class RecommendationsTreeNode : Zenranix.Modeler.Utility.Trees.Node<RecommendationsTreeItemModel>
    {
        /// <summary>
        /// The model's label becomes the node text, and the node starts collapsed.
        /// </summary>
        public RecommendationsTreeNode(RecommendationsTreeItemModel model) : base(model, model.Label, null)
        {
            InitiallyExpanded = false;
        }

        public override void CollectContextMenuItems(IList<MenuItemModel> items)
        {
            base.CollectContextMenuItems(items);
            if(!this.Object.Recommendation.HasValue)
            {
                return;
            }

            // Suppressed rows return here, so navigation and read-state items stay hidden until
            // the row is unsuppressed.
            if(this.Object.Suppressed)
            {
                items.Add(new ActionMenuItemModel("Unsuppress this recommendation", () => this.Unsuppress(this.Object.Recommendation.Value)));
                return;
            }

            items.Add(this.GetMenuItemForCauseLocation(this.Object.Recommendation.Value.CauseLocation));
            // Usage entries go into a submenu only when at least one location other than the cause
            // remains.
            List<MenuItemModel> usageLocations = this.GetMenuItemsForUsageLocations(this.Object.Recommendation.Value.CauseLocation, this.Object.Recommendation.Value.FilteredLocations);
            if (usageLocations.Any())
            {
                items.Add(new SubMenuItemModel(GO_TO_USAGE, usageLocations));
            }
            items.Add(new ActionMenuItemModel("View ObleVio Performance recommendation", () => this.OnClickViewRecommendation(this.Object.Recommendation.Value), EtoIcons.ZenranixAssistBadge));

            items.Add(new SeparatorMenuItemModel(""));
            // The read-state item toggles: rows still to read offer Mark as read, and all other
            // rows offer Mark as unread.
            if(this.Object.IsToRead)
            {
                items.Add(new ActionMenuItemModel("Mark as read", () => this.MarkAsRead(this.Object.Recommendation.Value)));
            }
            else
            {
                items.Add(new ActionMenuItemModel("Mark as unread", () => this.MarkAsUnread(this.Object.Recommendation.Value)));
            }
            items.Add(new SeparatorMenuItemModel(""));
            items.Add(new ActionMenuItemModel("Suppress this recommendation", () => this.Suppress(this.Object.Recommendation.Value)));
        }

        /// <summary>
        /// Does nothing when the model has no click handler; the tree builder sets one on every
        /// child row.
        /// </summary>
        private void Suppress(PerformanceBotRecommendation problem)
        {
            if(this.Object.ClickHandler.HasValue)
            {
                this.Object.ClickHandler.Value.OnClickSuppress(problem);
            }
        }

        private void Unsuppress(PerformanceBotRecommendation problem)
        {
            if(this.Object.ClickHandler.HasValue)
            {
                this.Object.ClickHandler.Value.OnClickUnsuppress(problem);
            }
        }

        private void MarkAsRead(PerformanceBotRecommendation problem)
        {
            if(this.Object.ClickHandler.HasValue)
            {
                this.Object.ClickHandler.Value.OnClickMarkAsRead(problem);
            }
        }
        
        private void MarkAsUnread(PerformanceBotRecommendation problem)
        {
            if(this.Object.ClickHandler.HasValue)
            {
                this.Object.ClickHandler.Value.OnClickMarkAsUnread(problem);
            }
        }

        private MenuItemModel GetMenuItemForCauseLocation(ILocation causeLocation)
        {
            return new ActionMenuItemModel(RecommendationsTreeContextMenuHelper.GetMenuText(causeLocation, false, true), causeLocation.GoTo);
        }

        /// <summary>
        /// Removes the first entry equal to the cause location so that it is not listed twice. The
        /// flag passed to GetMenuText is looked up by each location's ToString text in the
        /// dictionary built from the remaining locations.
        /// </summary>
        private List<MenuItemModel> GetMenuItemsForUsageLocations(ILocation causeLocation, IEnumerable<ILocation> locations)
        {
            List<MenuItemModel> resultNodes = new List<MenuItemModel>();

            List<ILocation> locationsList = locations.ToList();
            locationsList.Remove(causeLocation);
            Dictionary<string, bool> hasDuplicates = RecommendationsTreeContextMenuHelper.MakeHasDuplicatesDictionary(locationsList);
            
            resultNodes.AddRange(locationsList.Select(l => new ActionMenuItemModel(RecommendationsTreeContextMenuHelper.GetMenuText(l, hasDuplicates[l.ToString()], false), l.GoTo)));

            return resultNodes;
        }

        private void OnClickViewRecommendation(PerformanceBotRecommendation recommendation)
        {
            if(this.Object.ClickHandler.HasValue)
            {
                this.Object.ClickHandler.Value.OnClickViewRecommendationAsync(recommendation);
            }
        }

        private const string GO_TO_USAGE = "Go to usage";
    }
}
