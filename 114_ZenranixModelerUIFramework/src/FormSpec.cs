/*
 * Element group with a control margin (default 132) and a maximum form height.
 */
namespace Zenranix.Modeler.UIFramework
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
