using System.Data;

namespace Zenranix.Modeler.Utility.Collections.List
{
    /// <summary>
    /// A 'list' abstract base that simplifies the API of a 'read only' List.
    /// </summary>
    /// <note> To implement, you must supply a 'Count' and 'Get' that perform formula-driven access to your 
    /// data.</note>
    public abstract class DefaultReadOnlyList<T> : DefaultList<T>
    {
        /// <summary>
        /// Returns an accurate usage count.
        /// </summary>
        public abstract override int Count { get; }

        /// <summary>
        /// Returns the equivalent of [this.Index].
        /// </summary>
        protected abstract T Get(int index);

        /// <summary>
        /// raises ReadOnlyException, it's a read only list.
        /// </summary>
        public override void Clear()
        {
            // Throws because the list is read-only.
            throw new ReadOnlyException();
        }

        /// <summary>
        /// raises ReadOnlyException, it's a read only list.
        /// </summary>
        public override void Insert(int index, T item)
        {
            throw new ReadOnlyException();
        }

        /// <summary>
        /// raises ReadOnlyException, it's a read only list.
        /// </summary>
        public override void RemoveAt(int index)
        {
            throw new ReadOnlyException();
        }

        /// <summary>
        /// Readonly accessor to supply underlying [index] behavior.
        /// </summary>
        public override T this[int index]
        {
            // Reads go through Get, so the subclass decides what an out-of-range index does.
            get => Get(index);
            // Writes are rejected, like every other mutating member here.
            set => throw new ReadOnlyException();
        }
    }
}
