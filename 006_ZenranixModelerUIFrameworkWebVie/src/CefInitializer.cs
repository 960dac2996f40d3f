/*
 * Sets up the process-wide CEF runtime once, before any browser is created, and shuts it down when
 * the application closes. Initialize builds CefSettings from fixed folders under the local
 * application data directory, from two hidden command-line options, and from every injected
 * ICefSchemeHandler, each of which it registers as a global custom scheme. Initialize turns off
 * ShutdownOnExit, so OnApplicationClosed must call Cef.Shutdown itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CefSharp;
using CefSharp.Wpf;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework.WebView
{
    [Utility.ServiceAttribute]
    internal class CefInitializer : ICefInitializer
    {
        /// <summary>
        /// Every registered scheme handler. Initialize turns each one into a global custom scheme.
        /// </summary>
        private readonly IEnumerable<ICefSchemeHandler> customSchemeHandlers;
        private readonly IOptionProvider optionProvider;

        public CefInitializer([Zenranix.Common.NotNullAttribute] IEnumerable<ICefSchemeHandler> customSchemeHandlers, [Zenranix.Common.NotNullAttribute] IOptionProvider optionProvider)
        {
            this.customSchemeHandlers = customSchemeHandlers ?? throw new ArgumentNullException(nameof(customSchemeHandlers));
            this.optionProvider = optionProvider ?? throw new ArgumentNullException(nameof(optionProvider));
        }

        public void Initialize(string modelerVersion)
        {
            // CEF may be initialized once per process; every browser handler asks for it.
            if (Cef.IsInitialized)
            {
                return;
            }

            // The subprocess is looked for next to the application first. If it is not there, the
            // subfolder for the process bitness is used, for example x64 in a 64-bit process.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CefSharp.BrowserSubprocess.exe");

            if (!File.Exists(path))
            {
                path = Environment.Is64BitProcess ?
                            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "x64",  "CefSharp.BrowserSubprocess.exe") :
                            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "x86",  "CefSharp.BrowserSubprocess.exe");
            }

            string userDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenranix");
            string cachePath = Path.Combine(userDataFolder, "cefcache");
            // Logs are kept per version: for a version string V the file is
            // <LocalAppData>\Zenranix\log\V\ceflog.txt.
            string logFile = Path.Combine(userDataFolder, "log", modelerVersion, "ceflog.txt");

            // CEF logging stays disabled unless the cef-log-level option supplies a severity name,
            // such as Verbose.
            var logLevel = LogSeverity.Disable;
            
            var logLevelOption = optionProvider.Options.GetOptionValue<CefLogLevelOption>();
            if (logLevelOption != null)
            {
                logLevel = EnumUtil.Parse<LogSeverity>(logLevelOption);
            }

            var settings = new CefSettings
            {
                BrowserSubprocessPath = path,
                LogSeverity = logLevel,
                LogFile = logFile,
                CachePath = cachePath
            };

            // Port 8910 matches the description of the cef-remote-debugging flag. The flag takes
            // no value, so its presence alone turns debugging on.
            if (optionProvider.Options.IsOptionSpecified<CefRemoteDebuggingOption>())
            {
                settings.RemoteDebuggingPort = 8910;
            }

            foreach (var cefSchemeHandler in customSchemeHandlers)
            {
                var customScheme = new CefCustomScheme
                {
                    SchemeName = cefSchemeHandler.SchemeName,
                    SchemeHandlerFactory = new CustomSchemeHandlerFactory(cefSchemeHandler)
                };
                settings.RegisterScheme(customScheme);
            }

            // The second argument asks CefSharp to run its dependency check. No browser process
            // handler is installed.
            Cef.Initialize(settings, true, browserProcessHandler: null);

            // Automatic shutdown on exit is disabled here, so Cef.Shutdown runs only through
            // OnApplicationClosed.
            CefSharpSettings.ShutdownOnExit = false;
            CefSharpSettings.WcfTimeout = TimeSpan.Zero;
        }

        public void OnApplicationClosed()
        {
            Cef.Shutdown();
        }
    }
}
