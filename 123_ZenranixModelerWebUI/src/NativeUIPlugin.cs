/*
 * An exported plugin that resolves the packager on Init. It then asks the packager to stop
 * whenever the project changes and when the process exits, so a packaging run is not left going
 * across a project switch or shutdown.
 */
using System;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Deployment.Native;

namespace Zenranix.Modeler.WebUI {
    [Export(typeof(IPlugin))]
    [Service]
    internal class NativeUIPlugin : PluginBase<NativeUIPlugin> {
        public override void Init() {
            base.Init();
            var rnPackager = ServiceLocator.Resolve<IRNPackager>();
            ModelerCore.Instance.ProjectChanged += _ => rnPackager.Stop();
            AppDomain.CurrentDomain.ProcessExit += (_, __) => rnPackager.Stop();
        }
    }
}
