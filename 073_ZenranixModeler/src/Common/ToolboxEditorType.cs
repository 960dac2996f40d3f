/*
 * Names each editor that owns a toolbox and gives each one a snake_case Description key, which can
 * be read through System.ComponentModel's DescriptionAttribute. The eleven members are numbered
 * from zero in the order they are declared, so reordering them changes their integer values.
 */
using System.ComponentModel;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The editors that own a toolbox.
    /// </summary>
    public enum ToolboxEditorType
    {
        [Description("building_block_editor")]
        BuildingBlock,

        [Description("document_template_editor")]
        DocumentTemplate,

        [Description("domain_model_editor")]
        DomainModel,

        [Description("layout_editor")]
        Layout,

        [Description("microflow_editor")]
        Microflow,

        [Description("nanoflow_editor")]
        Nanoflow,

        [Description("page_editor")]
        Page,

        [Description("page_template_editor")]
        PageTemplate,

        [Description("rule_editor")]
        Rule,

        [Description("snippet_editor")]
        Snippet,

        [Description("workflow_editor")]
        Workflow
    }
}
