/*
 * Prompts for a name for a new performance logging session and records it through
 * PerformanceLogger when OK is pressed.
 */
using Eto.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Core.View.Profiling;

public class PerformanceSessionDialog : DefaultFormSpec
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Shared by every instance of the dialog to build the default name "Session N". It advances
    /// only on OK, so a cancelled dialog leaves the same number for the next one.
    /// </summary>
    private static int sessionCounter = 1;

    public override string Title => "Start New Performance Logging Session";

    private string sessionName;

    public PerformanceSessionDialog()
    {
        sessionName = $"Session {sessionCounter}";
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        grp.AddLabel("Specify the name to use for the new session:");
        grp.AddTextBox("New session name")
            .ShowLabel(false)
            .Get(() => sessionName)
            .Set(value => sessionName = value)
            .Validate(() => string.IsNullOrEmpty(sessionName) ? Validation.BlockingError("The new session must have a name") : null)
            .Focused();
    }

    public override bool OnOKPressed()
    {
        PerformanceLogger.Log(logger, sessionName);
        sessionCounter++;
        return true;
    }
}
