/*
 * Holds a value that is either static or dynamic and whose value is a Text. The constructor gives
 * it a new Text owned by this instance, and ClearValue empties that same Text in place instead of
 * replacing it.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    [ModelClass("Forms", "StaticOrDynamicText")]
    public class OldStaticOrDynamicText : StaticOrDynamic<Text>
    {
        [UsedImplicitly]
        internal OldStaticOrDynamicText(IAttributePathContextProvider container) : base(container)
        {
            Value = new Text(this);
        }

        protected override void ClearValue()
        {
            Value.Clear();
        }
    }
}
