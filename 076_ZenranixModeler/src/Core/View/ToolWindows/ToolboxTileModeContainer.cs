/*
 * A category container whose items are held by a platform handler registered for
 * IToolboxTileModeContainer. DataStore reads and writes that handler's ItemSource, so binding
 * categories hands them directly to the native implementation instead of the base container.
 */
using System.Collections;
using Eto;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Containers.Bindable;
using Panel = Eto.Forms.Panel;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Handler(typeof(IToolboxTileModeContainer))]
    public class ToolboxTileModeContainer : BindableContainer<ToolboxCategoryView, ToolboxCategoryViewModel>
    {
        private IToolboxTileModeContainer Handler => (IToolboxTileModeContainer) base.Handler;

        public override System.Collections.Generic.IEnumerable<ToolboxCategoryViewModel> DataStore
        {
            // ItemSource is untyped, so the getter casts back; anything other than a sequence of
            // ToolboxCategoryViewModel fails the cast.
            get => (System.Collections.Generic.IEnumerable<ToolboxCategoryViewModel>) Handler.ItemSource;
            set => Handler.ItemSource = value;
        }

        public ToolboxTileModeContainer(IContainerAdapter containerAdapter) : base(containerAdapter)
        {
        }

        public ToolboxTileModeContainer([NotNull] IContainerAdapter containerAdapter, [NotNull] IItemTemplateBuilder<ToolboxCategoryView, ToolboxCategoryViewModel> itemTemplateBuilder) : base(containerAdapter, itemTemplateBuilder)
        {
        }

        /// <summary>
        /// This is the contract a platform handler implements to receive the category sequence.
        /// </summary>
        public interface IToolboxTileModeContainer : Panel.IHandler
        {
            IEnumerable ItemSource { get; set; }
        }
    }
}
