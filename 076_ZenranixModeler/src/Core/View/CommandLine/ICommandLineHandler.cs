/*
 * Contract with two command-line steps: a check whether an app is specified on the command line,
 * and handling of the options, which yields a PostProcessAction.
 */
using Zenranix.Modeler.ProjectHandling;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Migration;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Loaders;
using Zenranix.Modeler.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Core.View.CommandLine
{
    public interface ICommandLineHandler
    {
        bool IsCommandLineAppSpecified();
        PostProcessAction HandleCommandLineOptions();
    }
}
