using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// A state whose change runs as one undo transaction on the microflow: the transaction opens when
	/// the state enters, every mouse move rolls back the previous step and performs the action again
	/// from the original model, the mouse-up commits the last step as one undo step, and leaving
	/// (Escape) rolls it back.
	/// </summary>
	internal abstract class UndoTransactionStateBase : EditState
	{
		protected UndoTransactionStateBase(IMicroflowEditor editor, Point mouse, IKeysPressedProvider keysPressedProvider)
			: base(editor, mouse, keysPressedProvider)
		{
		}

		protected abstract string UndoDescription { get; }

		/// <summary>
		/// Changes the model for the current mouse position, inside the open transaction.
		/// </summary>
		protected abstract void PerformAction();

		internal override void EnterState()
		{
			base.EnterState();
			StartTransaction();
		}

		/// <summary>
		/// Opens the transaction and performs the action for the current mouse position.
		/// </summary>
		protected void StartTransaction()
		{
			UndoManager.BeginTransaction(Microflow, UndoDescription);
			PerformAction();
		}

		internal override void MouseMove(MouseEventArgs e)
		{
			base.MouseMove(e);
			if (Microflow.GetUndoManager()?.IsInTransaction == true)
			{
				UndoManager.RollbackTransaction(Microflow);
			}
			StartTransaction();
			Editor.RebuildContents();
		}

		internal override void MouseUp(MouseEventArgs e)
		{
			base.MouseUp(e);
			if (Microflow.GetUndoManager()?.IsInTransaction == true)
			{
				UndoManager.CommitTransaction(Microflow);
			}
			FinalizeState();
		}

		/// <summary>
		/// Runs after the commit; the pointer tool returns unless a state chooses otherwise.
		/// </summary>
		protected virtual void FinalizeState()
		{
			Editor.SelectPointer();
		}

		protected override void LeaveState()
		{
			Editor.RollbackTransaction();
			base.LeaveState();
		}
	}
}
