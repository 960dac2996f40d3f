/*
 * Carries the chosen remote location and target directory out of the checkout dialog.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    public class RevCheckoutFormResults
    {
        public IRevLocation RevLocation { get; set; }
        public string ProjectDirectory { get; set; }
    }
}
