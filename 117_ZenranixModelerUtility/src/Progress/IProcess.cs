using System;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress
{
	/// <summary>
	/// Defines parameters and output for a process.
	/// </summary>
	public interface IProcess
	{
		/// <summary>
		/// Gets the title of the process.
		/// </summary>
		LocalizableString Title { get; }

		/// <summary>
		/// Gets a value indicating whether the process is allowed to be cancelled by the user.
		/// </summary>
		bool AllowCancel { get; }

		/// <summary>
		/// Gets the number of steps that will be ran during this process.
		/// </summary>
		/// <value>The number of steps.</value>
		IEnumerable<Step> Steps { get; }

		/// <summary>
        /// Gets all the finalize steps with their retspective state.
        /// </summary>
        IEnumerable<FinalizeStep> FinalizeSteps { get; }

		/// <summary>
		/// Adds a step to the list of steps that will be ran.
		/// </summary>
		/// <param name="title">The title of the step.</param>
		/// <param name="reportsProgress">A boolean that specifies the step can report progress.</param>
		/// <param name="action">The action that contains the body of the step.</param>
		void AddStep(LocalizableString title, bool reportsProgress, Action<IProgressInfo> action);
		
		/// <summary>
		/// Adds a finalize step to the list of finalize steps that will be ran after all regular steps have either succesfully or unsuccesfully ended.
		///  </summary>
		/// <param name="title">The title of the step.</param>
		/// <param name="reportsProgress">A boolean that specifies the step can report progress.</param>
		/// <param name="action">The action that contains the body of the step.</param>
		void AddFinalizeStep(LocalizableString title, bool reportsProgress, Action<IReportProgress> action);
	}
}
