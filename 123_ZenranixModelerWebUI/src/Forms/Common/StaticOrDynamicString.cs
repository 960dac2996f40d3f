using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// A string that is either a literal value or taken from an attribute (a link's address).
    /// </summary>
    [ModelClass("Forms", "StaticOrDynamicString")]
    public class StaticOrDynamicString : StaticOrDynamic<string>
    {
        public StaticOrDynamicString(IAttributePathContextProvider container, string value)
            : base(container)
        {
            // The initial value is set outside the undo history, like a loaded value.
            UndoManager.JustDo(this, () => this.Value = value);
        }

        /// <summary>
        /// Used by model loading; the value starts empty, and loaded state then fills it.
        /// </summary>
        [UsedImplicitly]
        protected StaticOrDynamicString(IAttributePathContextProvider container)
            : this(container, "")
        {
        }

        public override string ToString()
        {
            return this.IsDynamic ? base.ToString() : this.Value;
        }

        protected override void ClearValue()
        {
            this.Value = "";
        }
    }
}
