/*
 * Declares operations that apply an action to documents under an undo description, and a factory
 * giving one updater per project.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations;

public interface IUpdater
{
	/// <summary>
	/// InstantHandle marks the action as invoked only during this call, never stored for later.
	/// </summary>
	void UpdateDocuments<TDocument>(string what, IEnumerable<TDocument> documents,
		string undoDescription,
		[InstantHandle] Action<TDocument> action,
		bool save = true,
		IProgressInfo info = null, bool raiseStructureChanged = true) where TDocument : IDocument;

	/// <summary>
	/// Unlike the generic form, this overload has no save flag.
	/// </summary>
	void UpdateDocument(IDocument document, string undoDescription, Action action, IProgressInfo info = null,
		bool raiseStructureChanged = true);

	void SaveDocuments(IEnumerable<IDocument> documents, IProgressInfo info = null);
}

public interface IUpdaterFactory
{
	IUpdater Create(IProject project);
}
