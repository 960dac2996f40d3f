/*
 * Filter contract whose single method returns, as a sequence, the Reason values an implementation
 * allows.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [RegisterAll]
    public interface IPlatformSupportFilter
    {
        IEnumerable<Reason> AllowedReasons();
    }
}
