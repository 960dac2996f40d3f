/*
 * Top-level group of form elements that adds a control margin, 132 by default, and a maximum form
 * height.
 */
namespace Zenranix.Modeler.Utility.Forms
{
    public class FormSpec : GroupBase
    {
        public FormSpec()
        {
            ControlMargin = 132;
        }

        public int ControlMargin { get; set; }

        public int MaxFormHeight { get; set; }
    }
}
