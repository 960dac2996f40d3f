/*
 * Shared base for client-action form parts. It holds the action being edited and exposes it to
 * subclasses as Element. Each subclass must add its own controls, and entry is allowed by default.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	public interface IClientActionFormPartBase
	{
		void CollectControls(IGroup grp);

		bool OnEnter();
	}

	public abstract class ClientActionFormPartBase<TAction> : IClientActionFormPartBase, IClientActionFormPart where TAction : ClientAction
	{
		private readonly TAction action;

		protected ClientActionFormPartBase(TAction action)
		{
			this.action = action;
		}

		protected TAction Element {
			get { return this.action; }
		}

		public abstract void CollectControls(IGroup grp);

		public virtual bool OnEnter()
		{
			return true;
		}
	}
}
