/*
 * Extension helpers over SelectorResult. Select maps a Some value through the selector and carries
 * None and Cancel over unchanged under the new type; IsSome tests for a value.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	public static class SelectorResultUtil
	{
		public static SelectorResult<U> Select<T, U>(this SelectorResult<T> selectorResult, [InstantHandle] Func<T, U> selector)
			where T : class
			where U : class
		{
			// A subclass other than these three throws InvalidOperationException.
			return selectorResult switch
			{
				SelectorResult<T>.Some someResult => SelectorResult.New<U>(selector(someResult.Value)),
				SelectorResult<T>.None => SelectorResult.None<U>(),
				SelectorResult<T>.Cancel => SelectorResult.Cancel<U>(),
				_ => throw new InvalidOperationException()
			};
		}

		public static bool IsSome<T>(this SelectorResult<T> selectorResult) where T : class
		{
			return selectorResult is SelectorResult<T>.Some;
		}
	}
}
