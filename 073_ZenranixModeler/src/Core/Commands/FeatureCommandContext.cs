/*
 * Carries per-invocation options to a feature command: the operation source given to From, and a
 * pull mode that starts as DefaultPull and can be changed. It also holds a silent flag that can
 * only be switched on.
 */
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.Commands
{
    public class FeatureCommandContext : IFeatureCommandContext
    {
        public static FeatureCommandContext From(RevOperationSource source)
        {
            return new FeatureCommandContext(source);
        }

        public RevOperationSource Source { get; }

        public PullMode PullMode { get; set; }

        public bool SilentMode { get; private set; }

        private FeatureCommandContext(RevOperationSource source)
        {
            Source = source;
            PullMode = PullMode.DefaultPull;
        }

        public void SetSilentMode()
        {
            SilentMode = true;
        }
    }
}
