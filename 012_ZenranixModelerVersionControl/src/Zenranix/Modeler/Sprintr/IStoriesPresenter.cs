using System;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Sprintr
{
    /// <summary>
    /// Drives the stories view: loads the story tree, opens and updates stories, and asks the
    /// control to change state.
    /// </summary>
    public interface IStoriesPresenter
    {
        event EventHandler<StoriesControlStateEventArgs> ControlStateChangeRequested;
        ModelerSettings ModelerSettings { get; }
        SprintrTreeModel TreeModel { get; }
        void OpenDocument(Story story);
        void UpdateStatus(Story story);
        void RefreshStories();
        void ShowDetails(Story story);
    }
}
