/*
 * Configures the grid that lists the entities of a consumed OData service. Init turns on
 * multi-select and adds toolbar buttons for editing, reordering and picking entities from
 * metadata. It also adds columns for a missing-entity warning, the name, the entity and a Show
 * button. Each reorder runs through the undo manager on the service, so every move can be undone.
 * The edit action and the metadata picker are delegates supplied by the caller.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.View
{
    public class ODataEntityGrid
    {
        private readonly ConsumedODataService service;
        private readonly Action selectEntities;
        private readonly Action<ODataEntity> edit;
        private readonly IUpdaterFactory updaterFactory;

        public ODataEntityGrid(ConsumedODataService service, Action selectEntities, Action<ODataEntity> edit, IUpdaterFactory updaterFactory)
        {
            this.service = service;
            this.selectEntities = selectEntities;
            this.edit = edit;
            this.updaterFactory = updaterFactory;
        }

        public void Init(IGridConfig<ODataEntity> config)
        {
            // Pressing Enter does not start editing; editing goes through the toolbar button,
            // which calls the supplied edit delegate.
            config.EditOnEnter = false;
            config.MultiSelect = true;
            config.AddToolEditButton(edit);
            config.AddToolMoveUpButton(MoveUp);
            config.AddToolMoveDownButton(MoveDown);
            config.AddToolSeparator();
            // The picker stays disabled until the service has metadata, and the hint text explains
            // why.
            config.AddToolCustomButton("Select from metadata", _ => selectEntities(), Icons.Entities).
                Enabled(_ => CanSelectEntities());
            config.AddToolSeparator();
            // Rows whose Entity is null get a warning icon and tooltip, and their Show button is
            // not editable.
            config.AddImageColumn("", 20, d => d.Entity == null ? Icons.Warning : null).
                FixedWidth(true).ToolTip(d => d.Entity != null ? null : "Entity no longer exists");
            config.AddTextColumn("Name", 300, ent => ent.Name);
            config.AddTextColumn("Entity", 300, ent => ent.EntityId.FullName);
            config.AddButtonColumn("", 60, _ => "Show", ShowEntity).
                FixedWidth(true).Editable(obj => obj.Entity != null);
        }

        private void MoveUp(ODataEntity obj)
        {
            // Wrapping the list change in UndoManager.Do records the move against the service as
            // one undoable step.
            Zenranix.Modeler.Undo.UndoManager.Do(service, "move entity up", () =>
            {
                ListUtil.MoveUp(service.Entities, obj);
            });
        }

        private void MoveDown(ODataEntity obj)
        {
            Zenranix.Modeler.Undo.UndoManager.Do(service, "move entity down", () =>
            {
                ListUtil.MoveDown(service.Entities, obj);
            });
        }

        private Result CanSelectEntities()
        {
            return Result.Conditional(!string.IsNullOrEmpty(service.Metadata),
                "Please download metadata first");
        }

        private static void ShowEntity(ODataEntity obj)
        {
            // The Show button is editable only when Entity is set, so this is reached with a
            // non-null entity. It opens the entity's container and focuses the entity.
            DocumentUtil.Edit(obj.Entity.Container, new FocusInfo(obj.Entity, true));
        }
    }
}
