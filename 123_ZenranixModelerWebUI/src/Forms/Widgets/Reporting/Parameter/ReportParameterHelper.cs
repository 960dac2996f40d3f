/*
 * Builds the tree shown by the report parameter picker. Each data set of the form that owns the
 * widget becomes a root node. Under it go that data set's parameters which the widget accepts,
 * each labelled with its name and type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
    internal static class ReportParameterHelper
    {
        /// <summary>
        /// The result follows the order of GetDataSets, and the parameters keep their order within
        /// each data set.
        /// </summary>
        public static List<Node> BuildParametersTree(ReportParameter reportParameter)
        {
            return
                reportParameter.GetForm().GetDataSets()
                    .Select(dataSet =>
                    {
                        // Data-set nodes and parameter nodes differ in their third flag, false
                        // here and true for parameters. The other arguments match apart from the
                        // icons and the label.
                        var node = new Node(dataSet, dataSet.Name, Icons.DatabaseQuery, false, true, null, false, EtoIcons.DatabaseQuery, null);
                        node.AddRange(
                            dataSet.Parameters
                                .Where(reportParameter.AcceptsParameter)
                                .Select(param =>
                                    new Node(param, param.Name + " (" + param.Type.ToString(false) + ")", Icons.Parameter, true, true, null, false, EtoIcons.Parameter, null)));
                        return node;
                    }).ToList();
        }
    }
}
