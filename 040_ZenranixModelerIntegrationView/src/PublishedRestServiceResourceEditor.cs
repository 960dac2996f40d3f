/*
 * Provides the dialog for editing a published REST resource. It has a General tab with a validated
 * name box and a Public documentation tab with a multiline documentation box and a GFM syntax
 * note. Each box reads and writes the resource directly through Get/Set lambdas.
 */
namespace Zenranix.Modeler.Integration.View
{
    using Zenranix.Modeler.UIFramework;

    internal class PublishedRestServiceResourceEditor : DefaultFormSpec
    {
        private readonly PublishedRestServiceResource resource;

        public PublishedRestServiceResourceEditor(PublishedRestServiceResource publishedRestServiceResource)
        {
            this.resource = publishedRestServiceResource;
        }

        public override string Title
        {
            get
            {
                // The trailing space lives inside n, so the title stays well spaced either way. A
                // name "orders" gives "Resource 'orders' in '…'", and an empty name gives
                // "Resource in '…'".
                var n = string.IsNullOrEmpty(this.resource.Name) ? string.Empty : "'" + this.resource.Name + "' ";
                return $"Resource {n}in '{this.resource.Container}'";
            }
        }

        public override string HelpPageName
        {
            get
            {
                return this.resource.GetHelpPageName();
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm control)
        {
            var tabControl = grp.AddTabControl();

            var page = tabControl.AddTabPage("General");
            page.AddTextBox("Resource &name")
                .Get(() => this.resource.Name)
                .Set(v => { this.resource.Name = v; })
                .Focused()
                .Validate(() => this.resource.Container.ValidateResourceName(this.resource.Name, this.resource));

            var doc = tabControl.AddTabPage("Public documentation");

            doc.AddMultilineTextBox("Documentation", 5)
                .Get(() => this.resource.Documentation)
                .Set(v => { this.resource.Documentation = v; })
                .Resizable()
                .ShowLabel(false);

            GroupUtil.AddGfmSyntaxNote(doc);
        }
    }
}
