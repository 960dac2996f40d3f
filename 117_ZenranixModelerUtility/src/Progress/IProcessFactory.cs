using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress
{
	/// <summary>
	/// An implementation of this interface is responsible for creating <see cref="IProcess"/>es.
	/// </summary>
	public interface IProcessFactory
	{
		/// <summary>
		/// Creates an instance of <see cref="IProcess"/>.
		/// </summary>
		/// <param name="title">The title of the process.</param>
		/// <param name="allowCancel">A value indicating if the process would allow to be cancelled by the user.</param>
		/// <returns>the process instance.</returns>
		IProcess Create(LocalizableString title, bool allowCancel = true);
	}

}
