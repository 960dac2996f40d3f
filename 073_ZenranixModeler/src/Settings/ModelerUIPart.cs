/*
 * Builds the Miscellaneous tab of the project settings dialog. The tab has a checkbox bound to the
 * lower-case microflow variable setting and a grid listing each concrete, non-obsolete microflow
 * action type with its icon and default activity color. At construction it copies each type's
 * current color from the color provider into private row objects. It also prunes stored default
 * colors for types that no longer qualify. The grid edits only those rows, and BeforeCommit
 * compares each row with the provider and hands just the changed pairs to the color manager for
 * the project.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Settings
{
    public class ModelerUIPart : IProjectSettingsUIPart
    {
        public const string TAB_NAME = "Miscellaneous";

        private readonly IModelerProjectSettings modelerProjectSettings;

        private readonly IActionActivityColorProvider colorProvider;

        private readonly IActionActivityColorManager colorManager;

        /// <summary>
        /// Grid rows, sorted by label; each row's Color is the pending choice, compared against the
        /// provider only at commit time.
        /// </summary>
        private readonly List<ActionTypeColorItem> actionTypeColorItems;

        public ModelerUIPart(IModelerProjectSettings modelerProjectSettings, IIconManager iconManager, IActionActivityColorProvider colorProvider, IActionActivityColorManager colorManager)
        {
            this.modelerProjectSettings = modelerProjectSettings;
            this.colorProvider = colorProvider;
            this.colorManager = colorManager;
            actionTypeColorItems = (from type in GetMicroflowActionTypes()
                                    select ActionTypeColorItem.FromType(type, iconManager, colorProvider) into item
                                    orderby item.Label
                                    select item).ToList();
            RemovedOldTypesFromSettings();
        }

        /// <summary>
        /// Removes the types from the settings that are not supported anymore.
        /// </summary>
        private void RemovedOldTypesFromSettings()
        {
            IList<ActionActivityDefaultColor> actionActivityDefaultColors = modelerProjectSettings.ActionActivityDefaultColors;
            // Qualified names of the currently valid action types; a stored color survives only if
            // its ActionActivityType equals one of them. Example: a color saved for a type now
            // marked obsolete matches none and is removed.
            IEnumerable<string> availableTypeNames = GetMicroflowActionTypes().Select((type) => type.Attribute.QualifiedName);
            actionActivityDefaultColors.RemoveAll((color) => availableTypeNames.All((type) => type != color.ActionActivityType));
        }

        /// <summary>
        /// Shared by row building and pruning so both apply one filter: types assignable to
        /// MicroflowAction that are neither abstract nor marked obsolete.
        /// </summary>
        internal static IEnumerable<ICachedType> GetMicroflowActionTypes()
        {
            return Database.TypeCache.GetAllTypes().Where((type) => typeof(MicroflowAction).IsAssignableFrom(type.Type) && !type.Type.IsObsolete() && !type.Type.IsAbstract);
        }

        public void CollectTabs(ITabCollection tabs)
        {
            tabs.AddTab(TAB_NAME, 100d);
        }

        public void CollectControls(string tabName, IGroup grp)
        {
            // Same as tabName == TAB_NAME; controls are added only for the tab registered in
            // CollectTabs.
            if (!(tabName != TAB_NAME))
            {
                AddMicroflowGroupBox(grp);
                AddActivityDefaultColorsGroupBox(grp);
            }
        }

        private void AddMicroflowGroupBox(IGroup grp)
        {
            IGroup grp2 = grp.AddGroupBox("Microflows");
            // Get reads and Set writes the project setting directly, so this checkbox keeps no
            // separate pending value.
            grp2.AddCheckBox("Suggest lower-case variable names in microflows").Get(() => modelerProjectSettings.LowerCaseMicroflowVariables).Set(delegate (bool v)
             {
                 modelerProjectSettings.LowerCaseMicroflowVariables = v;
             });
        }

        private void AddActivityDefaultColorsGroupBox(IGroup grp)
        {
            IGroup grp2 = grp.AddGroupBox("Activity Default Colors");
            // The grid always gets the same list instance, so dropdown edits land on the rows
            // BeforeCommit later inspects.
            grp2.AddGrid(string.Empty, () => actionTypeColorItems, InitActionTypeColorsGrid, 500);
        }

        private void InitActionTypeColorsGrid(IEtoGridConfig<ActionTypeColorItem> gridConfig)
        {
            gridConfig.AddIconColumn(string.Empty, 24, (ActionTypeColorItem item) => item.Icon.ToEtoImage()).FixedWidth(true);
            // Bold marks a row whose chosen color differs from what the provider reports, meaning
            // an edit not yet committed.
            gridConfig.AddTextColumn("Activity", 50, (ActionTypeColorItem item) => item.Label).Bold((ActionTypeColorItem item) => item.Color != colorProvider.GetColor(item.ActionTypeQualifiedName));
            // The choices are every ActionActivityColor value except the one whose numeric value
            // is zero, each shown by its caption.
            KeyValueList<ActionActivityColor> items = KeyValueList.FromList(from color in EnumUtil.GetValues<ActionActivityColor>()
                                                                            where color != 0
                                                                            select color, (ActionActivityColor c) => c.GetCaption());
            gridConfig.AddDropDownColumn("Default Color", 50, items, (ActionTypeColorItem item) => item.Color).Set(delegate (ActionTypeColorItem item, ActionActivityColor newColor)
            {
                item.Color = newColor;
            });
        }

        public bool BeforeCommit()
        {
            // Only rows differing from the provider are sent, and with no changes the color
            // manager is not called. The method always returns true, so this part never blocks the
            // commit.
            List<ActionTypeColorItem> list = actionTypeColorItems.Where((item) => item.Color != colorProvider.GetColor(item.ActionTypeQualifiedName)).ToList();
            if (list.Any())
            {
                IProject project = modelerProjectSettings.Container.GetProject();
                IEnumerable<Tuple<string, ActionActivityColor>> enumerable = from c in list
                                                                             select Tuple.Create(c.ActionTypeQualifiedName, c.Color);
                colorManager.SetDefaultColors(enumerable, project);
            }

            return true;
        }

        private class ActionTypeColorItem
        {
            public string ActionTypeQualifiedName { get; }

            public string Label { get; }

            public Image Icon { get; }

            public ActionActivityColor Color { get; set; }

            public static ActionTypeColorItem FromType(ICachedType type, IIconManager iconManager, IActionActivityColorProvider colorProvider)
            {
                // Falls back to Icons.Activity when there is no legacy icon; the starting color is
                // the provider's, so a new row begins unbolded and unchanged.
                return new ActionTypeColorItem(type.Attribute.QualifiedName, Zenranix.Modeler.Utility.Description.Type(type.Type).TitleCase(), iconManager.GetLegacyIcon(type.Type) ?? Icons.Activity, colorProvider.GetColor(type.Attribute.QualifiedName));
            }

            private ActionTypeColorItem(string actionTypeQualifiedName, string label, Image icon, ActionActivityColor color)
            {
                ActionTypeQualifiedName = actionTypeQualifiedName;
                Label = label;
                Icon = icon;
                Color = color;
            }
        }
    }
}
