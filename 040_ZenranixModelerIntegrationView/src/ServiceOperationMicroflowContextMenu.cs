/*
 * Registers a microflow's context-menu entries for one kind of published service operation: a
 * publish action, plus go-to entries for operations already using the microflow. Subclasses supply
 * the lookup, naming, editing and publishing. FindOperations runs once while entries are
 * registered and again when publish is chosen, so the confirmation reflects the state at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal abstract class ServiceOperationMicroflowContextMenu<T> : IMicroflowContextMenu
	{
		protected abstract string Category { get; }

		protected abstract string OperationTypeDescription { get; }

		/// <summary>
		/// Example: "REST service operation" becomes "a REST service operation" in the confirmation
		/// question.
		/// </summary>
		protected virtual string AnOperationTypeDescription => "a " + OperationTypeDescription;

		protected abstract IEnumerable<T> FindOperations(IMicroflow microflow);

		protected abstract void Publish(IMicroflow microflow);

		protected abstract string GetServiceName(T operation);

		protected abstract string GetDescription(T operation);

		protected abstract void Edit(T operation);

		public void RegisterTasks(TaskRegistry registry, IMicroflow microflow)
		{
			registry.RegisterCategory(Category, 4f);
			registry.RegisterAction("Publish as " + OperationTypeDescription + "...", delegate
			{
				ConfirmPublish(microflow);
			}, Category);
			RegisterGotoTasks(registry, microflow);
		}

		private void ConfirmPublish(IMicroflow microflow)
		{
			// The question is only asked when the microflow is already published this way;
			// answering no stops before Publish.
			if (FindOperations(microflow).Any() && !Dialogs.AskQuestion(Description.TypeAndName(microflow) + " is already published as " + AnOperationTypeDescription + ". Do you wish to publish it as a different " + OperationTypeDescription + " as well?"))
			{
				return;
			}
			Publish(microflow);
		}

		private void RegisterGotoTasks(TaskRegistry registry, IMicroflow microflow)
		{
			List<T> list = FindOperations(microflow).ToList();
			// One operation gets a direct "Go to" action, several get a submenu with one entry
			// each, and none adds nothing.
			if (list.Count == 1)
			{
				T operation = list.Single();
				string caption = "Go to " + OperationTypeDescription + " " + GetDescription(operation) + " of " + GetServiceName(operation);
				registry.RegisterAction(caption, delegate
				{
					Edit(operation);
				}, Category);
			}
			else
			{
				if (list.Count <= 0)
				{
					return;
				}
				TaskRegistry taskRegistry = registry.RegisterMenu(Category, "Go to " + OperationTypeDescription);
				foreach (T item in list)
				{
					string caption = GetDescription(item) + " of " + GetServiceName(item);
					// Each foreach iteration has its own item variable, so every entry's delegate
					// edits its own operation.
					taskRegistry.RegisterAction(caption, delegate
					{
						Edit(item);
					}, "");
				}
			}
		}
	}
}
