/*
 * Creates a snapshot of a project, either at a given file path or without one, adds the snapshot
 * files to a ZipFile, and reports whether a snapshot, or data, exists for a project.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Utilities;
using Ionic.Zip;
using Zenranix.Modeler.Utility.Zip;
using Zenranix.ModelSDK.Extensions;
using System.Security.Cryptography;

namespace Zenranix.Modeler.VersionControl
{
	public interface IRevSnapshotter
	{
		void CreateSnapshot(IProject project, string filePath);
		void CreateSnapshot(IProject project);
		void AddSnapshotFiles(IProject project, ZipFile zipFile);
		bool SnapshotExists(IProject project);
		bool DataExists(IProject project);
	}
}
