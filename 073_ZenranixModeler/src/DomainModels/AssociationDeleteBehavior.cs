/*
 * Holds the delete behaviour for both ends of an association, each in an undoable value, plus an
 * optional error message Text per end. The public behaviour setters run inside UndoManager.PropDo,
 * and they and the constructor keep each end's Text present when its behaviour is
 * DeleteMeIfNoReferences and absent otherwise. Check enforces which combinations are allowed,
 * checks that any entity the behaviour may delete can be deleted, and warns about empty messages.
 * CollectTexts reports the Text objects that exist, and the string properties ParentErrorMessage
 * and ChildErrorMessage read and write their contents.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	[UIName("Delete behavior")]
	[Storage.ModelClass("DomainModels", "DeleteBehavior", SdkName = "DomainModels$AssociationDeleteBehavior")]
	public sealed partial class AssociationDeleteBehavior : DocumentObject<IAssociation>, IHasTexts
	{
		/// <summary>
		/// Defaults used by the private constructor below.
		/// </summary>
		public const DeletingBehavior DEFAULT_PARENT_DELETE_BEHAVIOR = DeletingBehavior.DeleteMeButKeepReferences;
		public const DeletingBehavior DEFAULT_CHILD_DELETE_BEHAVIOR = DeletingBehavior.DeleteMeButKeepReferences;

		private readonly UndoAware<DeletingBehavior> _parentDeleteBehavior;
		private readonly UndoAware<DeletingBehavior> _childDeleteBehavior;
		private readonly UndoAware<Text> _parentErrorMessageText;
		private readonly UndoAware<Text> _childErrorMessageText;

		public DeletingBehavior ParentDeleteBehavior
		{
			get { return this.ParentDeleteBehaviorStorage; }
			set
			{
				// The storage write and the Text adjustment run in the same lambda passed to
				// PropDo. For example, moving from DeleteMeButKeepReferences to
				// DeleteMeIfNoReferences creates a new Text owned by this object, and moving away
				// again sets it to null, discarding the message it held.
				UndoManager.PropDo(this.Container.GetDocument(), "parent delete behavior", () =>
				{
					this.ParentDeleteBehaviorStorage = value;
					if (value == DeletingBehavior.DeleteMeIfNoReferences && this.ParentErrorMessageText == null)
					{
						this.ParentErrorMessageText = new Text(this);
					}
					else if (value != DeletingBehavior.DeleteMeIfNoReferences && this.ParentErrorMessageText != null)
					{
						this.ParentErrorMessageText = null;
					}
				});
			}
		}

		public DeletingBehavior ChildDeleteBehavior
		{
			get { return this.ChildDeleteBehaviorStorage; }
			set
			{
				// Same steps as ParentDeleteBehavior, applied to the child end.
				UndoManager.PropDo(this.Container.GetDocument(), "child delete behavior", () =>
				{
					this.ChildDeleteBehaviorStorage = value;
					if (value == DeletingBehavior.DeleteMeIfNoReferences && this.ChildErrorMessageText == null)
					{
						this.ChildErrorMessageText = new Text(this);
					}
					else if (value != DeletingBehavior.DeleteMeIfNoReferences && this.ChildErrorMessageText != null)
					{
						this.ChildErrorMessageText = null;
					}
				});
			}
		}

		/// <summary>
		/// Reads as an empty string when there is no Text; a set is silently ignored in that case,
		/// so the behaviour has to be DeleteMeIfNoReferences before a message can be stored.
		/// </summary>
		public string ParentErrorMessage
		{
			get
			{
				return this.ParentErrorMessageText?.CurrentText ?? "";
			}
			set
			{
				if (this.ParentErrorMessageText != null)
				{
					this.ParentErrorMessageText.CurrentText = value;
				}
			}
		}

		public string ChildErrorMessage
		{
			get
			{
				return this.ChildErrorMessageText?.CurrentText ?? "";
			}
			set
			{
				if (this.ChildErrorMessageText != null)
				{
					this.ChildErrorMessageText.CurrentText = value;
				}
			}
		}

		[UIContainer]
		public IAssociation UIContainer { get { return this.Container; } }

		/// <summary>
		/// A Text is created only for an end that starts as DeleteMeIfNoReferences, matching what
		/// the setters maintain.
		/// </summary>
		public AssociationDeleteBehavior(IAssociation container, DeletingBehavior parentDeleteBehavior, DeletingBehavior childDeleteBehavior) :
			base(container)
		{
			_parentDeleteBehavior = new UndoAware<DeletingBehavior>(this, parentDeleteBehavior);
			_childDeleteBehavior = new UndoAware<DeletingBehavior>(this, childDeleteBehavior);
			_parentErrorMessageText = new UndoAware<Text>(this, parentDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences ? new Text(this) : null);
			_childErrorMessageText = new UndoAware<Text>(this, childDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences ? new Text(this) : null);
		}

		/// <summary>
		/// If either end is DeleteMeIfNoReferences, the other must be DeleteMeButKeepReferences;
		/// the else-if keeps this to at most one CE0017. Example: parent DeleteMeIfNoReferences
		/// with child DeleteAll gives CE0017, and both deletability checks below also run.
		/// </summary>
		internal void Check(IProblems problems)
		{
			if (this.ParentDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences && this.ChildDeleteBehavior != DeletingBehavior.DeleteMeButKeepReferences)
			{
				problems.AddError(ProblemDescriptions.CE0017__INVALID_DELETE_BEHAVIOR).At(this);
			}
			else if (this.ChildDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences && this.ParentDeleteBehavior != DeletingBehavior.DeleteMeButKeepReferences)
			{
				problems.AddError(ProblemDescriptions.CE0017__INVALID_DELETE_BEHAVIOR).At(this);
			}

			// The child may be deleted when either end is DeleteAll or the child end is
			// DeleteMeIfNoReferences, so it must be deletable; a missing child entity passes.
			if (this.ParentDeleteBehavior == DeletingBehavior.DeleteAll || this.ChildDeleteBehavior == DeletingBehavior.DeleteAll || this.ChildDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences)
			{
				Result result = this.Container.ChildEntity?.Capabilities.CanDelete ?? Result.Success();
				if (result.Failed)
				{
					problems.AddError(ProblemDescriptions.CE6572__ENTITY_CANT_BE_DELETED(this.Container.ChildIdentifier.ToString(), result.ErrorMessage)).At(this);
				}
			}

			// Mirror of the child check for the parent, which is read without a null test.
			if (this.ChildDeleteBehavior == DeletingBehavior.DeleteAll ||
				this.ParentDeleteBehavior == DeletingBehavior.DeleteAll ||
				this.ParentDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences)
			{
				Result result = this.Container.Parent.Capabilities.CanDelete;
				if (result.Failed)
				{
					problems.AddError(ProblemDescriptions.CE6572__ENTITY_CANT_BE_DELETED(this.Container.Parent.ToString(), result.ErrorMessage)).At(this);
				}
			}

			// Warnings are produced only for ends that currently have a Text.
			ParentErrorMessageText?.WarningIfEmpty(problems, this, "Delete behavior", "No delete behavior error message specified.");
			ChildErrorMessageText?.WarningIfEmpty(problems, this, "Delete behavior", "No delete behavior error message specified.");
		}

		[UsedImplicitlyAttribute]
		private AssociationDeleteBehavior(IAssociation container) : this(container, DEFAULT_PARENT_DELETE_BEHAVIOR, DEFAULT_CHILD_DELETE_BEHAVIOR)
		{
		}

		/// <summary>
		/// These private storage properties are what gets persisted; writing them skips PropDo and
		/// the Text adjustment done by the public setters.
		/// </summary>
		[ModelProperty("ParentDeleteBehavior", RetentionType.Always, SdkName = "parentDeleteBehavior")]
		private DeletingBehavior ParentDeleteBehaviorStorage 
		{ 
			get => _parentDeleteBehavior.Value;
			set => _parentDeleteBehavior.Value = value;
		}
		
		[ModelProperty("ChildDeleteBehavior", RetentionType.Always, SdkName = "childDeleteBehavior")]
		private DeletingBehavior ChildDeleteBehaviorStorage 
		{ 
			get => _childDeleteBehavior.Value;
			set => _childDeleteBehavior.Value = value;
		}

		[ModelProperty("ParentErrorMessage", RetentionType.Always, SdkName = "parentErrorMessage", Optional = true)]
		public Text ParentErrorMessageText 
		{ 
			get => _parentErrorMessageText.Value;
			// A non-null Text assigned here is given this object as its Container.
			private set
			{
				_parentErrorMessageText.Value = value;
				if (value != null)
					value.Container = this;
			}
		}
		[ModelProperty("ChildErrorMessage", RetentionType.Always, SdkName = "childErrorMessage", Optional = true)]
		public Text ChildErrorMessageText
		{
			get => _childErrorMessageText.Value;
			private set
			{
				_childErrorMessageText.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// Only the ends that currently have a Text are reported.
		/// </summary>
		public void CollectTexts(TextOccurrences occurrences)
		{
			if (this.ParentErrorMessageText != null)
			{
				occurrences.AddOccurrence(this, this.ParentErrorMessageText);
			}

			if (this.ChildErrorMessageText != null)
			{
				occurrences.AddOccurrence(this, this.ChildErrorMessageText);
			}
		}

		public override string GetHelpPageName() { return "associations"; }
	}
}
