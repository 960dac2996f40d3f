/*
 * Holds one argument of a form call: a parameter name plus a single widget slot managed by
 * MaybeWidget. The name is undo-aware. The public ParameterName setter rejects a name that another
 * argument of the same call already uses, while the stored property skips that check. Usage
 * collection ties the argument to the called layout's placeholder and writes a placeholder rename
 * back into ParameterName. Removing the argument's widget removes the argument from its call.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
    [ModelClass("Forms", "FormCallArgument")]
    [FocusObject]
    public class FormCallArgument : FormsElement<IFormCall>, IWidgetContainer, IHasUsages
    {
        private readonly UndoAware<string> _parameterName;
		private readonly MaybeWidget maybeWidget;

		public FormCallArgument(IFormCall container, string parameterName) : base(container)
        {
			maybeWidget = new MaybeWidget(this);
            _parameterName = new UndoAware<string>(this, parameterName);
        }

	    /// <summary>
	    /// Marked as used implicitly; it starts the argument with a null name.
	    /// </summary>
	    [UsedImplicitly]
		protected FormCallArgument(IFormCall container) : this(container, null)
        {
        }

        /// <summary>
        /// Storage-facing name; setting it bypasses the uniqueness check in ParameterName.
        /// </summary>
        [ModelProperty("ParameterName", RetentionType.Containment)]
        public string ParameterNameStorage
        {
            get { return _parameterName.Value; }
            set { _parameterName.Value = value; }
        }

        public string ParameterName
        {
            get { return ParameterNameStorage; }
            set
            {
                // Throws when any sibling argument other than this one has the same name. Example:
                // with arguments a and b, giving b the name of a throws, while setting a to its
                // own name does not. Without a container the check is skipped.
                if (Container != null && Container.Arguments.Any(a => a != this && a.ParameterName == value))
                {
                    throw new InvalidOperationException();
                }
                ParameterNameStorage = value;
            }
        }

		/// <summary>
		/// The placeholder of the called layout this argument fills; null when the call names no form.
		/// </summary>
		public PlaceholderIdentifier ParameterId => Container.FormId == null ? null : new PlaceholderIdentifier((LayoutIdentifier)Container.FormId, ParameterName);

		[ModelProperty("Widget", RetentionType.Containment)]
        public Widget StorageWidget
        {
            get { return maybeWidget.StorageWidget; }
            set { maybeWidget.StorageWidget = value; }
        }

		[NotNull]
		public Widget Widget
		{
			get { return maybeWidget.Widget; }
			set { maybeWidget.Widget = value; }
		}

		/// <summary>
		/// The argument's contents as a list (its one widget), for the writers that walk the
		/// arguments of a layout call.
		/// </summary>
		public IEnumerable<Widget> Widgets => new[] { Widget };

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            CollectUsages(new UsagesInfo(addUsage));
        }

        private void CollectUsages(UsagesInfo usages)
        {
            // Adds no usage when the call names no form; the cast assumes FormId is a layout
            // identifier.
            if (Container.FormId != null)
            {
                var placeholderId = new PlaceholderIdentifier((LayoutIdentifier)Container.FormId, ParameterName);
                // Keeps the argument in step when the placeholder is renamed. The change goes
                // through the checked setter, so a clash with a sibling throws.
                placeholderId.Changed += () =>
                {
                    ParameterName = placeholderId.Name;
                };
                usages.AddUsage(this, placeholderId, "");
            }
        }

		public void Check(IProblems problems)
		{
			maybeWidget.Check(problems);
		}

        public void RemoveChild(IFormsElement child)
        {
            // Removing this argument's widget removes the whole argument from the call; any other
            // child is ignored.
            if (Widget == child)
            {
                Container.RemoveArgument(this);
            }
        }

		/// <summary>
		/// The container's form of the call: one widget takes the child's place.
		/// </summary>
		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
		    // Single throws unless exactly one replacement is given.
		    ReplaceChild(child, replacements.Single());
		}

		public void ReplaceChild(IWidget child, IWidget replacement)
		{
			maybeWidget.ReplaceChild(child, replacement);
		}
    }
}
