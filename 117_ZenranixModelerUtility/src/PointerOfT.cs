namespace Zenranix.Modeler.Utility {
	/// <summary>
	/// Represents a pointer, that points to a variable with a certain type,
	/// which behaves just like a pointer in C/C++ and allows to emulate pointers
	/// in .NET.
	/// </summary>
	/// <typeparam name="T">The type of the variable.</typeparam>
    public interface Pointer<T> {
		/// <summary>
        /// Sets the value in the pointer.
        /// </summary>
        /// <param name="t">The value to be set.</param>
        void Set(T t);

        /// <summary>
        /// Returns the current value that is in this pointer.
        /// </summary>
        /// <returns>The current value.</returns>
        T Get();
    }
}
