namespace Zenranix.Modeler.Expressions
{
	using System.Collections.Generic;
	using Common;

	/// <summary>
	/// Provides a custom error message for functions when the argument count/types are not correct.
	/// </summary>
	public interface ICustomErrorMessageProvider<TExpr>
	{
		/// <summary>
		/// Returns a human-readable translated message when the invalid signature error for a function differs from the normal message
		/// </summary>
		/// <param name="name">name of the function being called</param>
		/// <param name="arguments">list of arguments the expression parser implementation has found</param>
		/// <param name="argumentTypes">list of DataType that came out of the expression parser</param>
		string GetInvalidSignatureMessage(string name, IList<TExpr> arguments, IList<DataType> argumentTypes);
	}
}
