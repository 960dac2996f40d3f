/*
 * Creates a template control for a view model through the overridable DoCreate, which by default
 * needs a public parameterless constructor, then binds the control through DataContext.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Containers.Bindable
{
    public class ItemTemplateBuilder<TItemTemplate, TItemViewModel> : IItemTemplateBuilder<TItemTemplate, TItemViewModel> where TItemTemplate : Control
    {
        public TItemTemplate Create(TItemViewModel viewModel)
        {
            var instance = DoCreate();
            instance.DataContext = viewModel;
            return instance;
        }

        protected virtual TItemTemplate DoCreate() => Activator.CreateInstance<TItemTemplate>();
    }
}
