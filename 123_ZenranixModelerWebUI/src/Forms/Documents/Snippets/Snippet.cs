using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
    /// <summary>
    /// A reusable piece of a page: a list of widgets with parameters, placed on pages, layouts and
    /// other snippets through a snippet call.
    /// </summary>
    [ModelClass("Forms", "Snippet", SdkName = "Pages$Snippet")]
    public sealed class Snippet : FormBase, ICallableForm, ICallableDocument<SnippetParameter>, IHasLocalVariables
    {
        private readonly UndoAwareList<Widget> widgets;
        private readonly UndoAwareList<SnippetParameter> parameters;
        private readonly UndoAwareList<LocalVariable> variables;
        private readonly UndoAware<SnippetType> _type;
        private readonly UndoAware<EntityIdentifier> _oldEntityId;

        // The storage makes a stored snippet from its folder alone, as it does the other documents; the
        // name and the rest are read in after.
        private Snippet(IFolder container) : this(container, "")
        {
        }

        public Snippet(IFolder container, string name) : base(container, name)
        {
            widgets = new UndoAwareList<Widget>(this);
            parameters = new UndoAwareList<SnippetParameter>(this);
            variables = new UndoAwareList<LocalVariable>(this);
            _type = new UndoAware<SnippetType>(this, SnippetType.Web);
            _oldEntityId = new UndoAware<EntityIdentifier>(this, null);
        }

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true, IsPublic = true)]
        public IList<Widget> Widgets => widgets;

        /// <summary>
        /// The first widget; snippets made from one widget have just that one.
        /// </summary>
        public Widget Widget => widgets.FirstOrDefault();

        [ModelProperty("Parameters", RetentionType.Storage, SdkName = "parameters", IsPublic = true)]
        public IList<SnippetParameter> Parameters => parameters;

        IEnumerable<IFormParameter> ICallableForm.Parameters => parameters;

        /// <summary>
        /// The local variables of the document, which its widgets read and set.
        /// </summary>
        [ModelProperty("Variables", RetentionType.Owned, SdkName = "variables", IsPublic = true)]
        public IList<LocalVariable> Variables => variables;

        [ModelProperty("Type", RetentionType.Persistent, SdkName = "type", IsPublic = true)]
        public SnippetType Type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        /// <summary>
        /// The entity of the snippet before snippets had parameters; the conversion turns it into a
        /// parameter.
        /// </summary>
        [ModelProperty("Entity", RetentionType.Model, Optional = true)]
        public EntityIdentifier OldEntityId
        {
            get { return _oldEntityId.Value; }
            set { _oldEntityId.Value = value; }
        }

        /// <summary>
        /// The entity of the snippet's one object parameter; null when it has none.
        /// </summary>
        public EntityIdentifier EntityId => parameters.Select(p => p.Type).Where(t => t.IsObject).Select(t => t.EntityId).FirstOrDefault();

        public new SnippetIdentifier Identifier => new SnippetIdentifier(GetModule().Identifier, Name);

        public override bool IsWebExported => base.IsWebExported && Type == SnippetType.Web;

        public override bool IsNativeExported => !Excluded && Type == SnippetType.Native;

        public override IEnumerable<Widget> GetTopLevelWidgets() => widgets;

        IList<SnippetParameter> ICallableDocument<SnippetParameter>.GetParameters() => parameters;

        IEnumerable<ICallableDocumentParameter> ICallableDocument.GetParameters() => parameters;

        public DataType ReturnType => DataType.Void;

        public IFormParameter AddParameterFor(EntityIdentifier entityId, string preferredName = null)
        {
            var parameter = new SnippetParameter(this)
            {
                Name = StringUtil.GetUniqueName(preferredName ?? entityId.Name, parameters.Select(p => p.Name)),
            };
            parameters.Add(parameter);
            parameter.Type = DataType.Object(entityId);
            return parameter;
        }

        public void RemoveParameters(Func<IFormParameter, bool> predicate)
        {
            ListUtil.RemoveAll(parameters, p => predicate(p));
        }

        public override void RemoveChild(IFormsElement child)
        {
            if (child is SnippetParameter parameter)
                parameters.Remove(parameter);
            else if (child is Widget widget)
                widgets.Remove(widget);
        }

        public override void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            ElementUtil.ReplaceChild(this, widgets, child, replacements);
            if (fix)
                Fix();
        }

        /// <summary>
        /// Gives every named element of the snippet a unique name.
        /// </summary>
        public void Fix()
        {
            foreach (var element in GetAllStorageObjects<INamedElement>())
                element.UnsafeSetName(NamedElementUtil.GetUniqueName(element));
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            foreach (var parameter in parameters)
                parameter.Check(problems);
        }

        public override string GetHelpPageName() => "snippet";
    }
}
