/*
 * A tree row view model with up to three icons, a main label and a trailing label. It raises a
 * change notification for each property it sets. Init copies all of these from a node. While
 * Excluded is set, Label is shown in parentheses. Text filtering goes to the node when the node
 * supports it, and otherwise searches the row's own labels.
 */
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree;

public class IconsAndLabelTreeItemViewModel : TreeItemViewModel, IAllowFiltering {
    public Image PreIcon {
        get => preIcon;
        set => SetField(ref preIcon, value);
    }

    public Image Icon {
        get => icon;
        set => SetField(ref icon, value);
    }

    public Image PostIcon {
        get => postIcon;
        set => SetField(ref postIcon, value);
    }

    public string Label {
        // Only the getter adds the parentheses; the stored text stays plain, so "Box" reads as
        // "(Box)" while excluded.
        get => Excluded ? "(" + label + ")" : label;
        set => SetField(ref label, value);
    }

    public string PostLabel {
        get => postLabel;
        set => SetField(ref postLabel, value);
    }

    public bool PostLabelTransparent {
        get => postLabelTransparent;
        set => SetField(ref postLabelTransparent, value);
    }

    public bool Excluded {
        get => excluded;
        set {
            // SetField returns true only when the value actually changed. Label is derived from
            // this flag, so its bound text needs its own notification to refresh.
            if (SetField(ref excluded, value)) {
                // this particularly triggers change of the label:
                OnPropertyChanged(nameof(Label));
            }
        }
    }

    public bool HasFilterMatch(string filter) {
        // The two joined forms let a filter that spans both labels match. For example, Label "Box"
        // with PostLabel "12" matches "Box12" and "Box 12". An excluded row also matches on its
        // parentheses.
        if (Node is not IAllowFiltering treeNode)
            return Label.ContainsIgnoreCase(filter)
                   || PostLabel.ContainsIgnoreCase(filter)
                   || (Label + PostLabel).ContainsIgnoreCase(filter)
                   || (Label + " " + PostLabel).ContainsIgnoreCase(filter);

        return treeNode.HasFilterMatch(filter);
    }

    public override void Init(INode<object> node) {
        // set labels and icons
        PreIcon = node.PreIcon;
        Icon = node.Icon;
        PostIcon = node.PostIcon;
        Label = node.Label;
        PostLabel = node.PostLabel;
        PostLabelTransparent = node.PostLabelTransparent;
        // Excluded is set after Label, so its Label notification reflects the final text.
        Excluded = node.Excluded;
    }

    public override string ToString() {
        // Returns the stored label without the parentheses that Excluded adds.
        return label;
    }

    private Image preIcon;
    private Image icon;
    private Image postIcon;
    private bool excluded;
    private string postLabel;
    private string label;
    private bool postLabelTransparent;
}
