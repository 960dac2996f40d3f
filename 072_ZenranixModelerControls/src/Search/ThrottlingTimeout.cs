/*
 * Throttling timeouts stored as the enum values themselves: Short is 150 and Default is 300.
 */
namespace Zenranix.Modeler.Controls.Search
{
    public enum ThrottlingTimeout
    {
        Short = 150,
        Default = 300
    }
}
