using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks
{
    /// <summary>
    /// A group of widgets kept as a template: dragging it from the toolbox puts a copy of its
    /// widgets on a page, layout or snippet of the same platform.
    /// </summary>
    [ModelClass("Forms", "BuildingBlock", SdkName = "Pages$BuildingBlock")]
    public sealed class BuildingBlock : TemplateFormBase
    {
        private readonly UndoAwareList<Widget> widgets;
        private readonly UndoAware<SnippetType> _platform;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private BuildingBlock(IFolder container) : this(container, "")
        {
        }

        public BuildingBlock(IFolder container, string name) : base(container, name)
        {
            widgets = new UndoAwareList<Widget>(this);
            _platform = new UndoAware<SnippetType>(this, SnippetType.Web);
        }

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true, IsPublic = true)]
        public IList<Widget> Widgets => widgets;

        /// <summary>
        /// Web building blocks go on web pages, native ones on native pages.
        /// </summary>
        [ModelProperty("Platform", RetentionType.Persistent, SdkName = "platform", IsPublic = true)]
        public SnippetType Platform
        {
            get { return _platform.Value; }
            set { _platform.Value = value; }
        }

        public override IEnumerable<Widget> GetTopLevelWidgets() => widgets;

        public override void RemoveChild(IFormsElement child)
        {
            if (child is Widget widget)
                widgets.Remove(widget);
        }

        public override void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            ElementUtil.ReplaceChild(this, widgets, child, replacements);
            if (fix)
                Fix();
        }

        /// <summary>
        /// Gives every named element of the building block a unique name.
        /// </summary>
        public void Fix()
        {
            foreach (var element in GetAllStorageObjects<INamedElement>())
                element.UnsafeSetName(NamedElementUtil.GetUniqueName(element));
        }

        public override string GetHelpPageName() => "building-blocks";
    }
}
