/*
 * Lists fourteen feature contexts, among them web and native layouts, templates, snippets and
 * workflows.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public enum FeatureContext {
        WebLayout,
        NativeLayout,
        BottomBar,
        WithDataWeb,
        Web,
        Native,
        WithData,
        All,
        Template,
        BuildingBlock,
        Snippet,
        TemplateWithPlaceholders,
        Workflows,
        PageSnippet
    }
}
