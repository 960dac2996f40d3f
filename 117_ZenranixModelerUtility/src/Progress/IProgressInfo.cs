using System.Threading;

namespace Zenranix.Modeler.Utility.Progress {

	/// <summary>
	/// Steps check the token, or call ThrowIfCancellationRequested, at safe points.
	/// RequestCancellation asks a step to stop but does not stop it by force.
	/// </summary>
	public interface IProgressInfo : IReportProgress {
		CancellationToken CancellationToken { get; }
		bool IsCancellationRequested { get; }
		void RequestCancellation();
		void ThrowIfCancellationRequested();
		/// <summary>
		/// The older names: CancellationPending reads IsCancellationRequested; a step sets Cancelled to stop the process.
		/// </summary>
		bool CancellationPending { get; }
		bool Cancelled { get; set; }
	}

}
