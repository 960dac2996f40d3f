namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Acquires and releases locks on files.
	/// </summary>
	public interface IFileLocker
	{
		/// <summary>
		/// Returns whether the lock was obtained. forceLock defaults to false; pass true to take
		/// the lock even when one is already present.
		/// </summary>
		bool AcquireLock(string filePath, bool forceLock = false);

		/// <summary>
		/// Pair every successful AcquireLock with this call for the same path.
		/// </summary>
		void ReleaseLock(string filePath);

		/// <summary>
		/// Returns where the lock file for filePath lives, so callers can inspect it without
		/// acquiring the lock.
		/// </summary>
		string GetLockFilePath(string filePath);

		/// <summary>
		/// The directory under projectDirectory that holds the lock files of its files.
		/// </summary>
		string GetLockDirPath(string projectDirectory);

		/// <summary>
		/// Reads what the current lock file for filePath records.
		/// </summary>
		LockFileData GetLockFileData(string filePath);
	}
}
