using System.Collections.Generic;

using Generic.Collections.NEnumerator;

namespace Zenranix.Modeler.Utility.Collections
{
	/// <summary>
	/// 	A collection enumerator, capable of enumerating objects in a collection
	/// 	that implements IList.
	/// 
	/// 	Usage example:
	/// 		using (IEnumerator&lt;Person&gt; enumerator = personsList.GetEnumerator()) {
	/// 			while (enumerator.MoveNext()) {
	/// 				Person person = (Person)enumerator.Current;
	/// 			}
	/// 		}
	/// </summary>
	internal class EnumeratorFromList<T> : DefaultEnumerator<T> {

		/// <summary>
		/// Held by reference, not copied, so changes made to the list during enumeration show up in
		/// later Current reads.
		/// </summary>
		private readonly IList<T> core;
        /// <summary>
        /// Starts one before the first element, so the first MoveNext lands on index 0.
        /// </summary>
        private int index = -1;

		/// <summary>
		/// Wraps the given list as it is; this constructor does not check it for null.
		/// </summary>
		public EnumeratorFromList(IList<T> core) {
	        this.core = core;
	    }

        /// <summary>
        /// Valid only after a MoveNext that returned true. Before the first MoveNext it reads
        /// core[-1], and after the end it reads core[Count]; neither is a valid list position.
        /// </summary>
        public override T Current
        {
            get { return core[index]; }
        }

		/// <summary>
		/// Advances first and then compares, so an empty list returns false on the first call.
		/// </summary>
		public override bool MoveNext() {
	        // After this returns false, each further call still increments the index. No Reset is
	        // defined here, so the enumerator cannot be rewound.
	        return ++index < core.Count;
        }

    }
}
