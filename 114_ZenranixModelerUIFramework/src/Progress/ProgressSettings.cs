/*
 * Holds whether the simple progress dialog is used. It starts from whether the command-line option
 * was given, and a later change is logged.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework.Progress;

[Service]
internal class ProgressSettings : IProgressSettings
{
    private readonly ILogger logger;
    private bool enableSimpleProgress;

    public ProgressSettings(IOptionProvider optionProvider, ILogManager logManager)
    {
        logger = logManager.GetCurrentClassLogger();
        enableSimpleProgress = optionProvider.Options.IsOptionSpecified<SimpleProgressOption>();
    }

    public bool EnableSimpleProgress
    {
        get => enableSimpleProgress;
        set
        {
            enableSimpleProgress = value;
            logger.Info($"Simple progress dialog was {(enableSimpleProgress ? "enabled" : "disabled")}");
        }
    }
}
