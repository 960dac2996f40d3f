using System;
using SimpleInjector;

namespace Zenranix.Modeler.Utility.Session;

/// <summary>
///     Creates single instance of session per run of modeler
/// </summary>
[Service]
public class SessionIdProvider(): ISessionIdProvider
{
    /// <summary>
    /// Generated once per instance, so the id stays stable for a run only while the container keeps
    /// one instance.
    /// </summary>
    private readonly Guid sessionId = Guid.NewGuid();

    public Guid GetSessionId() => this.sessionId;
}
