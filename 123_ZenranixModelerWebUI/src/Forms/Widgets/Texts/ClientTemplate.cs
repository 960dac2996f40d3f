using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
    /// <summary>
    /// A translatable text with numbered placeholders ({1}, {2}, ...) filled with the values of
    /// its parameters (an attribute or an expression), e.g. the caption of a button or the content
    /// of a dynamic text.
    /// </summary>
    [ModelClass("Forms", "ClientTemplate", SdkName = "Pages$ClientTemplate")]
    public sealed class ClientTemplate : DocumentObject<IDocumentObject>, IHasTexts
    {
        private readonly UndoAware<Text> _templateText;
        private readonly UndoAware<Text> _fallback;
        private readonly UndoAwareList<ClientTemplateParameter> parameters;

        public ClientTemplate(IDocumentObject container) : base(container)
        {
            _templateText = new UndoAware<Text>(this, null);
            _fallback = new UndoAware<Text>(this, null);
            parameters = new UndoAwareList<ClientTemplateParameter>(this);
            TemplateText = new Text(this);
            Fallback = new Text(this);
        }

        [ModelProperty("Template", RetentionType.Owned, SdkName = "template", IsPublic = true)]
        public Text TemplateText
        {
            get { return _templateText.Value; }
            set
            {
                _templateText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The template in the current language.
        /// </summary>
        public string Template => TemplateText?.CurrentText ?? "";

        /// <summary>
        /// The text shown when a parameter has no value.
        /// </summary>
        [ModelProperty("Fallback", RetentionType.Owned, SdkName = "fallback", IsPublic = true)]
        public Text Fallback
        {
            get { return _fallback.Value; }
            set
            {
                _fallback.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Parameters", RetentionType.Owned, SdkName = "parameters", IsPublic = true)]
        public IList<ClientTemplateParameter> Parameters => parameters;

        /// <summary>
        /// Takes over the texts of the given template text (all its languages).
        /// </summary>
        public ClientTemplate WithTemplate(Text template)
        {
            SetTemplate(template);
            return this;
        }

        public void SetTemplate(Text template)
        {
            TemplateText = template == null ? new Text(this) : Replicator.MakeCopy(template, this);
        }

        /// <summary>
        /// Makes the template's text equal to the given text (all its languages), e.g. a caption
        /// that was a plain text before.
        /// </summary>
        public void MakeEqualTo(Text text)
        {
            if (TemplateText == null)
                SetTemplate(text);
            else
                TemplateText.MakeEqualTo(text);
        }

        public bool TemplateEquals(Text template)
        {
            return template != null && TemplateText != null && TemplateText.CurrentText == template.CurrentText;
        }

        /// <summary>
        /// A new parameter, numbered after the existing ones.
        /// </summary>
        public ClientTemplateParameter AddParameter()
        {
            var parameter = new ClientTemplateParameter(this);
            parameters.Add(parameter);
            return parameter;
        }

        public void CollectTexts(TextOccurrences occurrences)
        {
            occurrences.AddOccurrence(this, TemplateText);
            if (parameters.Any() && Fallback != null)
                occurrences.AddOccurrence(this, Fallback);
        }

        /// <summary>
        /// Checks that the placeholders of the template, in every language, stay within its
        /// parameters; an empty template is warned about only where a text is expected.
        /// </summary>
        public void Check(IProblems problems, bool warnIfEmpty)
        {
            if (warnIfEmpty)
                TemplateText.WarningIfEmpty(problems, this, "", "Empty template");
            TextTemplateUtil.CheckPlaceHolders(GetProject(), problems, this, TemplateText, Parameters.Count);
        }

        public override string ToString() => Template;
    }

    /// <summary>
    /// A parameter of a client template: the value of an attribute (by path from the context
    /// object) or of an expression. Its index is its position in the template's list, from 1.
    /// </summary>
    [ModelClass("Forms", "ClientTemplateParameter", SdkName = "Pages$ClientTemplateParameter")]
    public sealed class ClientTemplateParameter : DocumentObject<ClientTemplate>, ISourceVariableContainer
    {
        [CanBeNull]
        private PageVariable sourceVariable;
        private readonly UndoAware<AttributePath> _attributePath;
        private readonly UndoAware<MicroflowExpression> _expression;
        private readonly UndoAware<PageVariable> _sourceVariable;

        public ClientTemplateParameter(ClientTemplate container) : base(container)
        {
            _attributePath = new UndoAware<AttributePath>(this, null);
            _expression = new UndoAware<MicroflowExpression>(this, null);
            _sourceVariable = new UndoAware<PageVariable>(this, null, false);
        }

        [ModelProperty("AttributeRef", RetentionType.Model, SdkName = "attributeRef", Optional = true)]
        public AttributePath AttributePath
        {
            get { return _attributePath.Value; }
            set { _attributePath.Value = value; }
        }

        [ModelProperty("Expression", RetentionType.Persistent, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        /// <summary>
        /// The page variable (a parameter, or the object of an enclosing widget) the attribute
        /// path starts from; null when there is none or it is ambiguous.
        /// </summary>
        [CanBeNull]
        public PageVariable SourceVariable
        {
            get { return sourceVariable; }
            set { this.SetSourceVariable(value, v => sourceVariable = v); }
        }

        /// <summary>
        /// The chosen variable as stored; a default variable is not stored.
        /// </summary>
        [ModelProperty("SourceVariable", RetentionType.ContainerElement, SdkName = "sourceVariable", Optional = true)]
        private PageVariable SourceVariableStorage
        {
            get { return _sourceVariable.Value; }
            set
            {
                _sourceVariable.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        PageVariable ISourceVariableContainer.SourceVariableStorage
        {
            get { return SourceVariableStorage; }
            set { SourceVariableStorage = value; }
        }

        /// <summary>
        /// Only a parameter that shows an attribute starts from a variable.
        /// </summary>
        public bool ContainsPageVariable => AttributePath != null;

        bool ISourceVariableContainer.RequiresPath => true;

        IPath ISourceVariableContainer.SelectedPath => AttributePath;

        /// <summary>
        /// The attribute is read from one object, so only a variable that holds one object can be
        /// its start.
        /// </summary>
        bool IPageVariableContainer.CanUseVariable(PageVariable variable)
        {
            return variable.Type.IsObject;
        }

        void IPostprocess.Postprocess()
        {
            // Only the storage is persisted; the variable in use is derived from it after loading.
            sourceVariable = this.DeriveSourceVariable();
        }

        void IPostInsert.OnPostInsert()
        {
            this.UpdateVariableStorage();
        }

        /// <summary>
        /// The number of the placeholder the parameter fills: {1} for the first.
        /// </summary>
        public int Index => Container.Parameters.IndexOf(this) + 1;
    }
}
