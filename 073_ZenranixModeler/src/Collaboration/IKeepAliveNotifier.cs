/*
 * Starts keep-alive handling for a token and returns an Action.
 */
using System;

namespace Zenranix.Modeler.Collaboration
{
    public interface IKeepAliveNotifier
    {
        Action Start(string keepAliveToken);
    }
}
