/*
 * Sets up a single-select, editable grid with a toolbar whose add, edit, delete and move buttons
 * call abstract hooks that each subclass implements for its resource type. Edit and delete are
 * enabled only while exactly one row is selected.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public abstract class ResourcesGrid<T> where T : class
    {

        public virtual void Init(IEtoGridConfig<T> config)
        {
            config.FullRowSelect = true;
            config.MultiSelect = false;
            config.RowHeadersVisible = false;
            config.ShowToolbar = true;
            config.EditOnEnter = true;

            config.AddToolAddButton(AddResource);
            // When the button call returns null, no enable rule is attached.
            config.AddToolEditButton(m => Edit(m))?.Enabled(IsOneResourceSelected);
            config.AddToolDeleteButton(Delete)?.Enabled(IsOneResourceSelected);
            config.AddToolMoveUpButton(MoveUp);
            config.AddToolMoveDownButton(MoveDown);
        }

        protected abstract void MoveUp(T obj);
        protected abstract void MoveDown(T obj);
        protected abstract T AddResource();
        protected abstract bool Edit(T obj);
        protected abstract void Delete(T obj);

        private static Result IsOneResourceSelected(IList<T> selection)
        {
            // Zero rows or several rows both give the failing result with this message.
            return Result.Conditional(selection.Count == 1, "No resource selected");
        }
    }
}
