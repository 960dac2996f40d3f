/*
 * Named, captioned outcome of a workflow task, together with its identifier type. An outcome's
 * identifier combines its workflow's identifier with its name. The identifier resolves names among
 * all outcomes stored in the workflow, so names are scoped per workflow and not per task. After
 * construction, Name changes only through RefactorRename, which hands the change to an IRenamer.
 * Moves are delegated to the owning task's outcome list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// User task outcome.
	/// </summary>
	[ModelClass("Workflows", "WorkflowTaskOutcome", SdkName = "Workflows$WorkflowTaskOutcome")]
	public sealed class WorkflowTaskOutcome : Outcome, IIdentifiable, INamedObject, IHelpPageNameProvider
	{
		internal static readonly NameConfig NameConfig = NameConfig.Strict;
		
		public const string DEFAULT_NAME = "";
		public const string DEFAULT_CAPTION = "";
		
		private readonly UndoAware<string> _name;
		private readonly UndoAware<string> _caption;

		public WorkflowTaskOutcome(WorkflowTask container, bool init = true)
			: this(container)
		{
			// Runs after the private constructor has set the empty defaults, and replaces the
			// empty name with one built from the ID.
			Name = string.Format("Outcome_{0:N}", ID);
		}

		/// <summary>
		/// Gets the task which this outcome belongs to.
		/// </summary>
		public WorkflowTask Task
		{
			get { return (WorkflowTask)Container; }
		}

		Identifier IIdentifiable.Identifier
		{
			get
			{
				return Identifier;
			}
		}

		public WorkflowTaskOutcomeIdentifier Identifier
		{
			get
			{
				// A new identifier is built on every read, so renaming the outcome changes its
				// identifier.
				return new WorkflowTaskOutcomeIdentifier(GetWorkflow().Identifier, Name);
			}
		}

		internal void Check(IProblems problems)
		{
			// Only the name is validated, using the strict naming configuration. The caption is
			// not checked.
			ProblemsUtil.CheckName(problems, NameConfig, this, Name);
		}

		internal bool RefactorRename(string newName, ActionMode actionMode)
		{
			var renamer = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>();
			// The used names cover every outcome in the whole workflow, this one included, so a
			// new name is compared with outcomes of other tasks too.
			var usedNames = GetWorkflow().GetAllStorageObjects<WorkflowTaskOutcome>().Select(o => o.Name);
			
			// The renamer decides whether to run the lambda. That lambda is the only write to Name
			// outside construction, and it goes through the private setter.
			return renamer.Rename(
				GetProject(), actionMode, this, NameConfig, Name, newName, usedNames,
				() => { Name = newName; },
				null, null, true);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		[UINameProperty]
		public string UIName
		{
			// The display name is the caption, not the identifying name.
			get { return Caption; }
		}

		private WorkflowTaskOutcome(WorkflowTask container)
			: base(container)
		{
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			_caption = new UndoAware<string>(this, DEFAULT_CAPTION);
		}

		/// <summary>
		/// Gets the name of the user task outcome.
		/// </summary>
		[ModelProperty("Name", SdkName = "name", IsPublic = true)]
		public string Name
		{
			get
			{
				return _name.Value;
			}
			private set
			{
				_name.Value = value;
			}
		}

		/// <summary>
		/// Gets the caption of this outcome intended to be shown in the user task editor.
		/// </summary>
		[ModelProperty("Caption", SdkName = "caption", IsPublic = true)]
		public string Caption
		{
			get
			{
				return _caption.Value;
			}
			set
			{
				_caption.Value = value;
			}
		}

		public override bool CanMoveLeft()
		{
			return Task.Outcomes.IndexOf(this) > 0;
		}

		public override bool CanMoveRight()
		{
			return Task.Outcomes.IndexOf(this) < Task.Outcomes.Count - 1;
		}

		public override void MoveLeft()
		{
			Task.MoveOutcomeLeft(this);
		}

		public override void MoveRight()
		{
			Task.MoveOutcomeRight(this);
		}
	}

	public class WorkflowTaskOutcomeIdentifier : IdentifierWithParent<WorkflowTaskOutcomeIdentifier, WorkflowTaskOutcome, Workflow>
	{
		public WorkflowTaskOutcomeIdentifier(Identifier<Workflow> parentId, string name)
			: base(parentId, name)
		{
		}

		/// <summary>
		/// The scope is the whole workflow, matching the used-names set passed in RefactorRename.
		/// </summary>
		protected override IEnumerable<WorkflowTaskOutcome> GetObjectsInSameScope(Workflow parent)
		{
			return parent.GetAllStorageObjects<WorkflowTaskOutcome>();
		}

		[FromStorage]
		public static new WorkflowTaskOutcomeIdentifier FromString(string text)
		{
			// Parses stored text, with module and workflow identifier types given as the parent
			// levels above the outcome's name.
			return FromString<WorkflowTaskOutcomeIdentifier>(text, typeof(ModuleIdentifier), typeof(WorkflowIdentifier));
		}
	}
}
