using System.Threading.Tasks;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IPassInputToProperties
	{
		/// <summary>
		/// Allows the user to start typing into properties, which will send input into selected property.
		/// </summary>
		/// <param name="initialValue">An initial value to set.</param>
		Task StartTypingToDefaultTextPropertyAsync(string initialValue);
	}
}
