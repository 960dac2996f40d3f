/*
 * Immutable tag with a number and a caption. Unlike MxSubcategory, it keeps reference equality.
 */
namespace Zenranix.Modeler.WindowsShell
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
