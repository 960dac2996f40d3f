/*
 * Creates an mpr with metadata and reads metadata back. It also runs an action or function against
 * a storage service for the given file, passing the function's result back.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	internal interface IMprStorageManager
	{
		void InitializeMpr(String mprFilePath, MprMetadata metadata);
		void Do(string mprFilePath, [InstantHandle] Action<IMprStorageService> action);
		T Do<T>(string mprFilePath, [InstantHandle] Func<IMprStorageService, T> action);
		MprMetadata RetrieveMetadata(string mprFilePath);
	}
}
