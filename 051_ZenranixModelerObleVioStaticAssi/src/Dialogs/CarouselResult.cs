/*
 * Carries a carousel dialog's outcome: its final position and whether the fix was chosen.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    internal class CarouselResult
    {
        public int CurrentPosition
        {
            get;
            set;
        }

        public bool DidApplyFix { get; set; }
    }
}
