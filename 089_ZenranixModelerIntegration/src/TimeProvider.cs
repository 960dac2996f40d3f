/*
 * Shares one ITimeProvider, lazily creating a DefaultTimeProvider if none was set.
 */
using System;

namespace Zenranix.Modeler.Integration;

public static class TimeProvider
{
    private static ITimeProvider instance;

    public static ITimeProvider Instance
    {
        get => instance ?? (instance = new DefaultTimeProvider());
        // Assigning null brings back a new default on the next read.
        set => instance = value;
    }
}
