using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    /// <summary>
    /// Contains a list of pairs (typeName, propertyName) matching properties that are lists which
    /// can contain only Parts and there won't be two different sub-parts in two changes
    /// becoming dependent narrowly due to modifications somewhere down the tree.
    /// 
    /// For example, Menu.Items has Part as element type, OK,
    /// but some parts it might contain could be of Entity type, and then if an attribute is edited in both changes,
    /// the add algorithm will mark lists containing those attributes as dependent, which is wrong.
    /// </summary>
    internal static class MergeableOrderedListsRegistry
    {
        /// <summary>
        /// Keys are (type name, property name) pairs, compared by ordinal string equality. A list
        /// missing from this set is never treated as mergeable.
        /// </summary>
        private static readonly HashSet<(string, string)> values = new HashSet<(string, string)>
        {
            ("Enumerations$Enumeration", "Values"),
            ("DomainModels$EntityImpl", "ValidationRules"),
            ("DomainModels$EntityImpl", "Attributes"),
            ("Menus$MenuItem", "Items"),
            ("Menus$MenuItemCollection", "Items"),
            ("Forms$TabControl", "TabPages"),

            // Note: special care is needed when making the list of elements to merge in add&merge scenarios:
            // each add & merge operation for this list also affects the parent RelativeMiddleLayoutGrid, because
            // its Width field gets recalculated. A straightforward solution is to _not_ add RelativeMiddleLayoutGrid here.
            ("Forms$GridControlBar", "NewButtons"),
            ("Forms$SearchBar", "NewButtons"),

            ("DocumentTemplates$DocumentTemplate", "Toplevels"),

            ("Forms$FormCallArgument", "Widgets"),
            ("Forms$ScrollContainerRegion", "Widgets"),
            ("Forms$DataView", "Widgets"),
            ("Forms$DataView", "FooterWidgets"),
            ("Forms$TemplateGridContents", "Widgets"),
            ("Forms$ListView", "Widgets"),
            ("Forms$ListViewTemplate", "Widgets"),
            ("Forms$LayoutGridColumn", "Widgets"),
            ("Forms$DivContainer", "Widgets"),
            ("Forms$GroupBox", "Widgets"),
            ("Forms$ScrollContainerRegion", "Widgets"),
            ("Forms$TabPage", "Widgets"),
            ("Forms$DbTableCell", "Widgets"),
            ("Forms$NavigationListItem", "Widgets"),
            ("Forms$NativeLayoutContent", "Widgets"),
            ("CustomWidgets$WidgetValue", "Widgets"),
            ("Forms$WebLayoutContent", "Widgets"),
            ("Forms$BuildingBlock", "Widgets"),
            ("Forms$Snippet", "Widgets"),
        };

        /// <summary>
        /// Names are matched exactly, so a type whose name differs only in casing or qualifier is
        /// not mergeable.
        /// </summary>
        public static bool IsMergeableOrdered(string typeName, string propertyName)
        {
            return values.Contains((typeName, propertyName));
        }
    }
}
