/*
 * Base class for providers that supply the editing pieces of one client action type T. Each
 * explicit interface member casts the incoming ClientAction to T and forwards it to a protected
 * hook. A subclass must supply CreateAction and Weight. By default the provider is available,
 * OnEnter accepts, the form part is an EmptyClientActionFormPart and no tasks are registered.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using ClientAction = Zenranix.Modeler.WebUI.Forms.Actions.ClientAction;
using IActionContainer = Zenranix.Modeler.WebUI.Forms.Actions.IActionContainer;

#endregion

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	public abstract class ActionFormPartProvider<T> : IActionFormPartProvider where T : ClientAction
	{
		public Type ActionType { get { return typeof(T); } }
		public abstract int Weight { get; }
		protected abstract T CreateAction(IActionContainer container);
		ClientAction IActionFormPartProvider.CreateAction(IActionContainer container)
		{
			return CreateAction(container);
		}


		public virtual bool IsAvailable { get { return true; } }

		/// <summary>
		/// The result of the typed OnEnter is passed straight back, so an override that returns
		/// false makes the interface call report false.
		/// </summary>
		bool IActionFormPartProvider.OnEnter(ClientAction action)
		{
			return OnEnter((T)action);
		}

		protected virtual bool OnEnter(T action)
		{
			return true;
		}

		IClientActionFormPart IActionFormPartProvider.CreateFromPart(ClientAction action)
		{
			return CreateFormPart((T)action);
		}

		protected virtual IClientActionFormPart CreateFormPart(T action)
		{
			return new EmptyClientActionFormPart();
		}

		void IActionFormPartProvider.RegisterTasks(TaskRegistry registry, ClientAction action, bool omitActionName)
		{
			RegisterTasks(registry, (T)action, omitActionName);
		}



		/// <summary>
		/// Empty by default, so action types with nothing to check add no tasks to the registry.
		/// </summary>
		protected virtual void RegisterTasks(TaskRegistry registry, T action, bool omitActionName)
		{
		}
	}
}
