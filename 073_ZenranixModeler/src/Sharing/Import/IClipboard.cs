/*
 * A clipboard for model objects, keyed by a clipboard type string. Content is stored together with
 * its origin module, and optionally with file bytes for each copyable. It is read back in one of
 * three ways: all objects plus a map from document to file bytes for a target project, one object
 * for a given container, or one view paired with a Guid. HasData checks a type before reading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Modeler.UIFramework;
using Ionic.Zip;
using Zenranix.Modeler.Utility.Progress;
using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.Sharing.Import
{
	public interface IClipboard
	{
		void SetClipboard(string clipboardType, IModule originModule, IEnumerable<ICopyable> content);
		bool HasData(string clipboardType);
		(IEnumerable<IStorageObject> objects, Dictionary<INamedDocument, byte[]> fileMapping) GetObjectsAndFilesFromClipboard(string clipboardType, IProject targetProject);
		ICopyable GetSingleObjectFromClipboard(string clipboardType, IStorageObject container);
		(IStorageObject, Guid) GetSingleViewFromClipboard(string clipboardType, IProject targetProject);
		/// <summary>
		/// On the write side the file bytes are keyed by ICopyable; on the read side they come back
		/// keyed by INamedDocument.
		/// </summary>
		void SetClipboardWithFiles(string clipboardType, IModule module, IEnumerable<ICopyable> content, IDictionary<ICopyable, byte[]> fileMapping);
	}
}
