using System;
using Zenranix.Modeler.ProjectHandling.Creators;

namespace Zenranix.Modeler.Core.View.Dashboard.StartingPoints
{
    /// <summary>
    /// Identifier must stay stable and distinct between starting points because the dashboard
    /// checks by it; Name is display text only.
    /// </summary>
    public interface INewAppStartingPoint
    {
        /// <summary>
        /// This is the display value that the user sees e.g. Faq, Quick Survey
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Used to identify this entity so it can be checked in the dashboard
        /// </summary>
        string Identifier { get; }
        
        /// <summary>
        /// If needed, this template will invoked once an app is created
        /// </summary>
        AppTemplate Template { get; }
        
        /// <summary>
        /// This action is called on succesful app creation and is an opportunity to do things after the app is created
        /// and the combined app template resources are applied e.g. showing welcome dialogs
        /// </summary>
        Action AfterAppCreated { get; set; }
    }
}
