/*
 * Starts keep-alive notification for a token and returns an Action to the caller.
 */
using System;

namespace Zenranix.Modeler.Collaboration
{
    public interface IKeepAliveNotifier
    {
        Action Start(string keepAliveToken);
    }
}
