/*
 * Declares code generation for code actions. It can generate for all of a project's actions, for
 * one action, or for one action from given content without a cancellation token.
 */
using System.Threading;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.CodeActions
{
	public interface IActionCodeGenerator<TAction>
		where TAction : ICodeAction
	{
		void GenerateAll(IProject project, CancellationToken cancellationToken);

		void Generate(IProject project, TAction action, CancellationToken cancellationToken);

		void GenerateWithContent(IProject project, TAction action, string content);
	}
}
