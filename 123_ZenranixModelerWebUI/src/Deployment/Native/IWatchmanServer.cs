/*
 * Disposable contract for a server tied to a directory, offering a support check, Start and Stop.
 */
using System;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    public interface IWatchmanServer: IDisposable
    {
        string Directory { get; }

        bool IsSupported();
        
        void Start();

        void Stop();
    }
}
