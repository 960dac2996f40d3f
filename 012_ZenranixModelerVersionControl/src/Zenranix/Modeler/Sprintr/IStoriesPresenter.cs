/*
 * Presenter for the Sprintr stories view. It exposes settings and a tree model, requests control
 * state changes through an event, acts on individual stories, and runs actions on the GUI thread.
 */
using System;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Core;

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
