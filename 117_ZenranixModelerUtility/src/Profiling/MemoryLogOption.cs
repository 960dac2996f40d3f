/*
 * Registers a hidden command-line flag, taking no value, that turns on memory measurements in the
 * performance log.
 */
using Zenranix.Modeler.Utility.CommandLine;
using SimpleInjector;

namespace Zenranix.Modeler.Utility.Profiling;

[Service]
public class MemoryLogOption : IOptionDefinition
{
    public const string NAME = "enable-memory-log";

    public string Name => NAME;
    public string Description => "Include memory measurements in the performance log";
    public bool TakesValue => false;
    public bool IsHidden => true;
}
