/*
 * Immutable pairing of a tag number with its caption.
 */
namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public class MxTag
    {
        public MxTag(long number, string caption)
        {
            Number = number;
            Caption = caption;
        }

        public long Number { get; private set; }

        public string Caption { get; private set; }
    }
}
