/*
 * Makes sure the preview admin actions are reachable before use, registering them over REST and
 * retrying at most once.
 */
#nullable disable

using System;
using Zenranix.DatabaseConnector.LivePreview.Consumer;
using Zenranix.DatabaseConnector.LivePreview.Rest;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Helper;

public static class LivePreviewInitialize
{
    /// <summary>
    /// Probes the app for its preview actions; on the runtime's RALMETIXException it registers them
    /// over REST once and probes again.
    /// </summary>
    public static void process(IRuntimeService aRuntimeService, string aApplicationRootURL, bool aVerifyAgain = true)
    {
        try
        {
            MxCheckAdminAction loCheckAdminAction = new(aRuntimeService);
            loCheckAdminAction.ExecuteAdminAction();
        }
        catch (Exception io)
        {
            // The exception type is matched by its full name, so only that exact runtime type
            // triggers registration; any other failure is rethrown unchanged.
            if (io.GetType().ToString().Equals("Zenranix.Modeler.RuntimeConnector.RALMETIXException") && (aVerifyAgain))
            {
                using (MxRestRegisterAdminAction loMxRestRegisterAdminAction = new(aApplicationRootURL))
                {
                    loMxRestRegisterAdminAction.Execute();
                }
                // Passing false means that a second failure of the same kind is rethrown instead
                // of registering again.
                process(aRuntimeService, aApplicationRootURL, false);
            }
            else
            {
                throw;
            }
        }
    }
}
