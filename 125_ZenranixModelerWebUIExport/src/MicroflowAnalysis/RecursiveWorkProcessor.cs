/*
 * Guards recursive work against cycles. Before processing, DoProcess walks the Parent chain, and
 * if any ancestor equals the item it returns the item's conservative result instead of calling
 * DoProcessSafe.
 */
using System;

using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis {
	internal abstract class RecursiveWorkProcessor<TWork, TResult> : WorkProcessor<TWork, TResult> where TWork : RecursiveWorkProcessor<TWork, TResult>.IRecursiveWorkItem {
		protected abstract TResult DoProcessSafe(TWork work);

		protected sealed override TResult DoProcess(TWork work) {
			for (var parent = work.Parent; parent != null; parent = parent.Parent) {
				if (parent.Equals(work)) {
					return work.GetConservativeResult();
				}
			}
			return DoProcessSafe(work);
		}

		public interface IRecursiveWorkItem : IWorkItem, IEquatable<TWork> {
			[CanBeNull]
			TWork Parent { get; }

			TResult GetConservativeResult();
		}
	}
}
