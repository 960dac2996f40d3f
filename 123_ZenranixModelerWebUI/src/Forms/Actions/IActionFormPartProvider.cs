using System;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	/// <summary>
	/// Provider for action form parts.
	/// </summary>
	[RegisterAll]
	public interface IActionFormPartProvider
	{
		/// <summary>
		/// The type of the action this form part represents.
		/// </summary>
		Type ActionType { get; }

		/// <summary>
		/// Weight of the action form part. Relative weights between actions determine their order.
		/// </summary>
		int Weight { get; }

		/// <summary>
		/// Whether this action form part should be shown or not.
		/// </summary>
		bool IsAvailable { get; }

		/// <summary>
		/// Create action in the given container.
		/// </summary>
		ClientAction CreateAction(IActionContainer container);

		/// <summary>
		/// Prepare when creating action.
		/// </summary>
		bool OnEnter(ClientAction action);

		/// <summary>
		/// Create form part.
		/// </summary>
		IClientActionFormPart CreateFromPart(ClientAction action);

		/// <summary>
		/// Let the form part register the tasks relative to the action form part.
		/// </summary>
		/// <param name="registry">Task registry.</param>
		/// <param name="action">Action object.</param>
		/// <param name="omitActionName">Whether form part intsance should omit the name of the action in de task prositions.</param>
		void RegisterTasks(TaskRegistry registry, ClientAction action, bool omitActionName);
	}
}
