/*
 * Header entry container that exposes its HTTP header entries as a list.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    public interface IHasHttpHeaderEntries : IHttpHeaderEntryContainer
    {
        IList<HttpHeaderEntry> HeaderEntries { get; }
    }
}
