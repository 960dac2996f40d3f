/*
 * Sets up CEF once per process: it finds the browser subprocess executable, builds cache and log
 * paths under the local application data folder, and reads two hidden command-line options to pick
 * the log severity and remote debugging. It then initializes Cef on the UI thread and hooks
 * application close to shut CEF down. The two option classes define those switches. A static flag
 * turns repeat calls into no-ops.
 */
using System;
using System.IO;
using CefSharp;
using CefSharp.Wpf;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Controls.WebBrowser.Windows
{
    public static class CefInitializer
    {
        private static bool isInitialized;

        public static void Initialize(IModelerVersionProvider modelerVersionProvider, IApplicationManager applicationManager, IOptionProvider optionProvider)
        {
            if (isInitialized)
            {
                return;
            }

            var myPath = AppDomain.CurrentDomain.BaseDirectory;
            var subprocessPath = Path.Combine(myPath, "CefSharp.BrowserSubprocess.exe");
            // If the subprocess is not next to the application, the architecture-specific
            // subfolder is used instead, chosen by the bitness of the current process.
            if (!File.Exists(subprocessPath))
            {
                subprocessPath = Environment.Is64BitProcess ? Path.Combine(myPath, "x64", "CefSharp.BrowserSubprocess.exe") : Path.Combine(myPath, "x86", "CefSharp.BrowserSubprocess.exe");
            }

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenranix");
            var cachePath = Path.Combine(folder, "cefcache");
            // Logs are grouped by version text, so each version writes its own ceflog.txt.
            var logFilename = Path.Combine(folder, "log", modelerVersionProvider.GetVersionText(), "ceflog.txt");
            var logLevel = LogSeverity.Disable;

            var cefLogLevelString = optionProvider.Options.GetOptionValue<CefLogLevelOption>();
            if (cefLogLevelString != null)
            {
                // The option value must name a LogSeverity member, for example "Verbose". Without
                // the option, logging stays disabled.
                logLevel = EnumUtil.Parse<LogSeverity>(cefLogLevelString);
            }

            var cefSettings = new CefSettings
            {
                BrowserSubprocessPath = subprocessPath,
                LogSeverity = logLevel,
                LogFile = logFilename,
                CachePath = cachePath
            };

            if (optionProvider.Options.IsOptionSpecified<CefRemoteDebuggingOption>())
            {
                cefSettings.RemoteDebuggingPort = 8910;
            }

            // Cef.Initialize is marshalled to the UI thread through the Eto application.
            Application.Instance.Invoke(() => Cef.Initialize(cefSettings, true, null));

            // Automatic shutdown is turned off because OnApplicationClosed shuts CEF down when the
            // application closes.
            CefSharpSettings.ShutdownOnExit = false;
            CefSharpSettings.WcfTimeout = TimeSpan.Zero;

            applicationManager.Closed += OnApplicationClosed;
            // The flag is set only after all steps succeed, so a call that throws earlier leaves
            // the next call free to try again.
            isInitialized = true;
        }

        private static void OnApplicationClosed()
        {
            Cef.Shutdown();
        }
    }

    [Service]
    class CefLogLevelOption : IOptionDefinition
    {
        public string Name => "cef-log-level";
        public string Description => "CEF log level: Default|Verbose|Info|Warning|Error|Disable";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }

    [Service]
    class CefRemoteDebuggingOption : IOptionDefinition
    {
        public string Name => "cef-remote-debugging";
        public string Description => "Enable CEF remote debugging on port 8910.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
