// Stub of NDesk.Options (not served): its OptionSet is Mono.Options' OptionSet, which parses the
// same "name=" prototypes, calls the actions and writes the option descriptions.
namespace NDesk.Options
{
    public class OptionSet : Mono.Options.OptionSet
    {
    }
}
