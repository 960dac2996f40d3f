/*
 * Declares the filter contract: implementations return the schema Reason values they allow.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration
{
    public interface IPlatformSupportFilter
    {
        IEnumerable<Reason> AllowedReasons();
    }
}
