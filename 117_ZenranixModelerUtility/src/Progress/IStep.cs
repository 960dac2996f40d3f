/*
 * A process step with a title, a progress flag, a settable StepState and a Run that takes an
 * untyped argument.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress {

	public interface IStep {
		LocalizableString Title { get; }
		bool ReportsProgress { get; }
		StepState State { get; set; }
		void Run(object progressInfo);
	}

}
