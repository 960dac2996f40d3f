using System;

namespace Zenranix.Modeler.Main;

/// <param name="ProcessId">
/// ID of the process that crashed.
/// </param>
/// <param name="SessionId">
/// ID of the session that crashed, if known.
/// </param>
public record CrashedInstance(int ProcessId, Guid? SessionId);
