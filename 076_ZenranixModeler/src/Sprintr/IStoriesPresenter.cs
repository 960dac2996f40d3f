/*
 * Contract between a stories view and its presenter. It covers access to settings and the tree
 * model, actions on a single story, a refresh, running work on the GUI thread, and an event that
 * requests control state changes.
 */
using System;
using Zenranix.Modeler.Controls.Trees;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.SmartAppStore;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
    public interface IStoriesPresenter
    {
        event EventHandler<StoriesControlStateEventArgs> ControlStateChangeRequested;
        ModelerSettings ModelerSettings { get; }
        SprintrTreeModel TreeModel { get; }
        void ExecuteInGuiThread(Action action);
        bool IsSprintrProject(IProject project);
        void OpenDocument(Story story);
        void UpdateStatus(Story story);
        void RefreshStories();
        void ShowDetails(Story story);
    }
}
