/*
 * Tree view model for a toolbox. It holds an optional caption and a list of toolbox element nodes,
 * turns on toolbar labels, and passes null to its base constructor. Caption changes go through
 * SetField with the property name.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ToolboxTreeViewModel : TreeViewModel<IToolboxElement>
    {
        private string caption;

        public ToolboxTreeViewModel([CanBeNull] string caption, [NotNull][ItemNotNull] IReadOnlyList<INode<IToolboxElement>> nodes) : base(null)
        {
            Caption = caption;
            Nodes = nodes;
            ShowToolbarLabels = true;
        }

        [CanBeNull]
        public string Caption
        {
            get => caption;
            set => SetField(ref caption, value, nameof(Caption));
        }
    }
}
