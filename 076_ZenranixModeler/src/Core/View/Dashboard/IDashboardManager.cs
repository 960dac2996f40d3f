/*
 * Dashboard contract with a single member, ShowTemplateChooser, which reports its outcome to the
 * caller as a bool.
 */
using Zenranix.Modeler.Core.View.Dashboard.StartingPoints;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Commands;
using Zenranix.Modeler.Configuration;
using Zenranix.Modeler.Configuration.Deployment.Apps.Warnings;
using Zenranix.Modeler.Core.Dashboard;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.View.Analytics;
using Zenranix.Modeler.Core.Environments;
using Zenranix.Modeler.Core.Extensions.NativeMode;
using Zenranix.Modeler.Core.Download;
using Zenranix.Modeler.Core.View.MainForms;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.TeamServer;
using Zenranix.Modeler.Deployment.Apps;
using Zenranix.Modeler.InternalAccess.Deployment.Developer;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ProjectHandling;
using Zenranix.Modeler.ProServiceConnector;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Extensions;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.VersionControl;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Core.View.Dashboard
{
    /// <summary>
    /// The interface holds no state or settings of its own, so any conditions for showing the
    /// chooser live in the implementation, and callers only invoke ShowTemplateChooser and read the
    /// returned bool.
    /// </summary>
    public interface IDashboardManager
    {
        /// <summary>
        /// Will show the Zenranix app template chooser feature (if office hours are active and if it's enabled in the preferences)
        /// </summary>
        bool ShowTemplateChooser();
    }
}
