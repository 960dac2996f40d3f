/*
 * Shared look of suggestion indicators; the hover square is slightly larger than the drawn circle.
 */
using System.Drawing;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public class SuggestionPointViewConstants
    {
        public static readonly Color ICON_COLOR = ColorTranslator.FromHtml("#0595db");
        public const int ICON_HOVER_REGION_SIZE = 12; 
        public const int CIRCLE_SIZE = 10;
    }
}
