/*
 * Stores the parent-side and child-side delete behavior of an association, and holds an optional
 * translatable error message for each side. Each behavior and message is kept in undo-aware
 * storage. The public behavior setters keep a rule: a side has an error-message Text only while
 * its behavior is DeleteMeIfNoReferences. Check reports combinations of behaviors that conflict,
 * behaviors a remote child entity's association does not support, and error messages left empty.
 * CollectTexts reports whichever messages exist.
 */
namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Linq;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Common;
	using Zenranix.Modeler.Texts;
	using Zenranix.Modeler.Undo;
	
	public partial class AssociationDeleteBehavior
	{
		/// <summary>
		/// Calls the private constructor first, which stores both behaviors with no message Texts,
		/// and then creates the Texts that the rule requires.
		/// </summary>
		public  AssociationDeleteBehavior(IAssociation container, DeletingBehavior parentDeleteBehavior, DeletingBehavior childDeleteBehavior, bool init = true): this(container,parentDeleteBehavior,childDeleteBehavior)
		{
			// With init false the Texts stay null even for a DeleteMeIfNoReferences side, so the
			// message properties read as empty until a behavior setter runs.
			if (!init)
			    return;
			
			// Both Texts are created inside one JustDo call, so they are added together as a
			// single step.
			UndoManager.JustDo(this, () => {
				if (parentDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences)
				{
					ParentErrorMessageText = new Text(this);
				}
				if (childDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences)
				{
					ChildErrorMessageText = new Text(this);
				}
			});
		}
	
		/// <summary>
		/// The store and the Text change run inside one PropDo on the container's document, so an
		/// undo reverts the behavior and its message together. Setting the current value again
		/// changes neither Text.
		/// </summary>
		public DeletingBehavior ParentDeleteBehavior
		{
			get{ return ParentDeleteBehaviorStorage; }
			set
			{
				UndoManager.PropDo(Container.GetDocument(), "parent delete behavior", () => {
					ParentDeleteBehaviorStorage = value;
					if (value == DeletingBehavior.DeleteMeIfNoReferences && ParentErrorMessageText == null)
					{
						ParentErrorMessageText = new Text(this);
					}
					else if (value != DeletingBehavior.DeleteMeIfNoReferences && ParentErrorMessageText != null)
					{
						ParentErrorMessageText = null;
					}
				});
			}
		}

		/// <summary>
		/// Mirrors ParentDeleteBehavior for the child side, using its own storage and its own
		/// message Text.
		/// </summary>
		public DeletingBehavior ChildDeleteBehavior
		{
			get{ return ChildDeleteBehaviorStorage; }
			set
			{
				UndoManager.PropDo(Container.GetDocument(), "child delete behavior", () => {
					ChildDeleteBehaviorStorage = value;
					if (value == DeletingBehavior.DeleteMeIfNoReferences && ChildErrorMessageText == null)
					{
						ChildErrorMessageText = new Text(this);
					}
					else if (value != DeletingBehavior.DeleteMeIfNoReferences && ChildErrorMessageText != null)
					{
						ChildErrorMessageText = null;
					}
				});
			}
		}

		/// <summary>
		/// With no Text the getter returns an empty string and the setter does nothing. A message
		/// therefore only sticks while the side is DeleteMeIfNoReferences.
		/// </summary>
		public string ParentErrorMessage
		{
			get { return ParentErrorMessageText != null ? ParentErrorMessageText.CurrentText : ""; }
			set { if (ParentErrorMessageText != null) ParentErrorMessageText.CurrentText = value; }
		}

		public string ChildErrorMessage
		{
			get { return ChildErrorMessageText != null ? ChildErrorMessageText.CurrentText : ""; }
			set { if (ChildErrorMessageText != null) ChildErrorMessageText.CurrentText = value; }
		}

		[UIContainer]
		public IAssociation UIContainer
		{
			get { return Container; }
		}
		
		/// <summary>
		/// DeleteMeIfNoReferences on one side is only valid if the other side is
		/// DeleteMeButKeepReferences.
		/// </summary>
		internal void Check(IProblems problems)
		{
			// Example: when both sides are DeleteMeIfNoReferences, the first branch matches and
			// the else-if is skipped, so CE0017 is reported once and not twice.
			if (ParentDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences && ChildDeleteBehavior != DeletingBehavior.DeleteMeButKeepReferences)
			{
				problems.AddError(ProblemDescriptions.CE0017__INVALID_DELETE_BEHAVIOR).At(this);
			}
			else if (ChildDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences && ParentDeleteBehavior != DeletingBehavior.DeleteMeButKeepReferences)
			{
				problems.AddError(ProblemDescriptions.CE0017__INVALID_DELETE_BEHAVIOR).At(this);
			}
			
			// A null child entity counts as not remote, so this check is skipped for it.
			if (Container.ChildEntity?.IsRemote ?? false)
			{
				// Both behaviors must appear in the association's capability lists. One CE6625
				// error covers either side failing and names the child identifier.
				if (!Container.Capabilities.PossibleChildDeletingBehaviors().Contains(ChildDeleteBehavior) ||
				    !Container.Capabilities.PossibleParentDeletingBehaviors().Contains(ParentDeleteBehavior))
				{
					problems.AddError(ProblemDescriptions.CE6625__DELETE_BEHAVIOR_NOT_ALLOWED_WITH_EXTERNAL_ENTITIES(Container.ChildIdentifier.ToString())).At(this);
				}
			}
			
			// Only messages that exist are checked, which means only sides set to
			// DeleteMeIfNoReferences.
			if (ParentErrorMessageText != null)
				ParentErrorMessageText.WarningIfEmpty(problems, this, "Delete behavior", "No delete behavior error message specified.");
			
			if (ChildErrorMessageText != null)
				ChildErrorMessageText.WarningIfEmpty(problems, this, "Delete behavior", "No delete behavior error message specified.");
		}

		public const DeletingBehavior DEFAULT_PARENT_DELETE_BEHAVIOR = DeletingBehavior.DeleteMeButKeepReferences;
		public const DeletingBehavior DEFAULT_CHILD_DELETE_BEHAVIOR = DeletingBehavior.DeleteMeButKeepReferences;

		private readonly UndoAware<DeletingBehavior> _parentDeleteBehavior;
		private readonly UndoAware<DeletingBehavior> _childDeleteBehavior;
		private readonly UndoAware<Text> _parentErrorMessageText;
		private readonly UndoAware<Text> _childErrorMessageText;
		/// <summary>
		/// Sets up the undo-aware backing stores. Both message Texts start as null.
		/// </summary>
		private  AssociationDeleteBehavior(IAssociation container, DeletingBehavior parentDeleteBehavior, DeletingBehavior childDeleteBehavior) : base(container) 
		{
			_parentDeleteBehavior = new UndoAware<DeletingBehavior>(this, parentDeleteBehavior, false);
			_childDeleteBehavior = new UndoAware<DeletingBehavior>(this, childDeleteBehavior, false);
			_parentErrorMessageText = new UndoAware<Text>(this, null, false);
			_childErrorMessageText = new UndoAware<Text>(this, null, false);
		}
		/// <summary>
		/// Container-only constructor that starts both sides at DeleteMeButKeepReferences, the same
		/// value as the two DEFAULT constants.
		/// </summary>
		[UsedImplicitly] private AssociationDeleteBehavior(IAssociation container) : this(container, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences) {}
		
		/// <summary>
		/// The persisted model properties read and write the backing stores directly, so they skip
		/// PropDo and the message rule that the public setters apply.
		/// </summary>
		[ModelProperty("ParentDeleteBehavior", RetentionType.Always, SdkName = "parentDeleteBehavior")]
		private DeletingBehavior ParentDeleteBehaviorStorage
		{
			get { return _parentDeleteBehavior.Value; }
			set { _parentDeleteBehavior.Value = value; }
		}
	
		[ModelProperty("ChildDeleteBehavior", RetentionType.Always, SdkName = "childDeleteBehavior")]
		private DeletingBehavior ChildDeleteBehaviorStorage
		{
			get { return _childDeleteBehavior.Value; }
			set { _childDeleteBehavior.Value = value; }
		}
	
		[ModelProperty("ParentErrorMessage", RetentionType.Always, SdkName = "parentErrorMessage", Optional = true)]
		public Zenranix.Modeler.Texts.Text ParentErrorMessageText
		{
			get { return _parentErrorMessageText.Value; }
			// Makes each Text it is given belong to this object. Null clears the message.
			private set
			{
				_parentErrorMessageText.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}
	
		[ModelProperty("ChildErrorMessage", RetentionType.Always, SdkName = "childErrorMessage", Optional = true)]
		public Zenranix.Modeler.Texts.Text ChildErrorMessageText
		{
			get { return _childErrorMessageText.Value; }
			private set
			{
				_childErrorMessageText.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		/// <summary>
		/// Adds an occurrence for each message Text that exists, with this object as the owner.
		/// </summary>
		public void CollectTexts(Zenranix.Modeler.Texts.TextOccurrences occurrences)
		{
			if (ParentErrorMessageText != null)
				occurrences.AddOccurrence(this, ParentErrorMessageText);
			if (ChildErrorMessageText != null)
				occurrences.AddOccurrence(this, ChildErrorMessageText);
		}

		public override string GetHelpPageName()
		{
			return "associations";
		}
	}
	
	[ModelClass("DomainModels", "DeleteBehavior", SdkName = "DomainModels$AssociationDeleteBehavior"), UINameAttribute("Delete behavior")]
	public sealed partial class AssociationDeleteBehavior : DocumentObject<IAssociation>, IHasTexts
	{
	}
}
