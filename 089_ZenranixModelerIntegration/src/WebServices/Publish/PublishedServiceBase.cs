using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.UIFramework;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	/// <summary>
	/// Base document for published services, holding the version list that Check validates for
	/// duplicate numbers and stray drafts.
	/// </summary>
	[ModelClass("WebServices", "PublishedServiceBase")]
	public class PublishedServiceBase : NamedDocument
	{
		/// <summary>
		/// Changes to this list go through UndoAwareList, so adds and removes made inside an undo
		/// action can be reverted.
		/// </summary>
		private readonly UndoAwareList<VersionedService> _versionedServices;

		public PublishedServiceBase(IFolder container, string name) : base(container, name)
		{
			_versionedServices = new UndoAwareList<VersionedService>(this);
		}

		[UsedImplicitly]
		protected PublishedServiceBase(FolderBase container) : this(container, "") { }

		[ModelProperty("VersionedWebServices", RetentionType.Indexed)]
		public IList<VersionedService> VersionedServices
		{
			get { return _versionedServices; }
		}

		/// <summary>
		/// Highest version number present, or 0 when there are no versions; with versions 1, 3 and
		/// 2 this gives 3.
		/// </summary>
		public int LatestVersionNumber
		{
			get
			{
				if (!VersionedServices.Any())
				{
					return 0;
				}
				return VersionedServices.Max(a => a.VersionNumber);
			}
		}

		public VersionedService LatestVersion
		{
			get
			{
				if (!VersionedServices.Any())
				{
					return null;
				}
				// If two versions share the highest number, the first one in list order is
				// returned; Check reports that duplicate as an error.
				return VersionedServices.First(v => v.VersionNumber == LatestVersionNumber);
			}
		}

		public static readonly IList<string> SupportedProtocols = ListUtil.New("soap1");

		public override void Check(Problems problems)
		{
			// Each key is a version number used more than once, and the error is attached to every
			// service carrying it.
			var duplicates = VersionedServices.DuplicatesAsDictionary(m => m.VersionNumber);
			foreach (var duplicate in duplicates)
			{
				problems.AddError("Duplicate Published Service version '{0}'.", duplicate.Key)
					.AtMany(duplicate.Value);
			}

			// Reference comparison ties the draft rule to the single object LatestVersion returns,
			// so with two drafts sharing the top number only the first counts as latest.
			var nonActiveServices = VersionedServices.Where(m => m.AppServiceState == AppServiceState.Draft && (object)m != (object)LatestVersion);
			foreach (var nonActiveService in nonActiveServices)
			{
				problems.AddError("Only the latest version can have a '{0}' status.", AppServiceState.Draft)
					.At(nonActiveService);
			}
		}

		/// <summary>
		/// Adds a new versioned service to a document while respecting undo actions.
		/// </summary>
		/// <param name="versionedService">The versioned service to add</param>
		public void AddVersionedService(VersionedService versionedService)
		{
			VersionedServices.Add(versionedService);
		}

		/// <summary>
		/// Removes a versioned service from a document while respecting undo actions.
		/// </summary>
		/// <param name="versionedService">The versioned service to remove.</param>
		public void RemoveVersionedService(VersionedService versionedService)
		{
			VersionedServices.Remove(versionedService);
		}

		/// <summary>
		/// Shows the edit dialog for a versioned service within an undo transaction.
		/// </summary>
		/// <param name="versionedService">The versioned service.</param>
		/// <param name="editOperation">The operation to edit, if any</param>
		/// <param name="editable">True if the versioned service is editable</param>
		/// <returns>The result of the dialog</returns>
		public bool EditVersionedService(VersionedService versionedService, PublishedOperation editOperation, bool editable)
		{
			// The form is told whether this document is a PublishedAppService, so it can vary for
			// that subtype.
			var appService = this is PublishedAppService;
			var form = new VersionedServiceForm(versionedService, editOperation, editable, appService);
			return form.ShowDialogInTransaction(this, "edit service");
		}

		/// <summary>
		/// Deletes the versioned service.
		/// </summary>
		/// <param name="versionedService">The versioned service.</param>
		public void DeleteVersionedService(VersionedService versionedService)
		{
			if (Dialogs.AskWarning("Are you sure you wish to delete this version? This will disable external sources from connecting to this service."))
			{
				// The removal runs inside UndoManager.Do so that it can be undone as one "remove
				// service version" step.
				UndoManager.Do(this, "remove service version", () => RemoveVersionedService(versionedService));
			}
		}

		/// <summary>
		/// Returns true only when the project has no errors; otherwise it shows an error dialog and
		/// the export should stop.
		/// </summary>
		private bool CheckProject()
		{
			IProject project = GetProject();

			bool hasErrors = false;
			ProgressUtil.Do("Check for errors", () =>
			{
			    // The result is captured in a local because it is read after the progress
			    // operation completes.
			    return hasErrors = ProjectUtil.HasErrors(project);
			});
			if (hasErrors)
			{
				Dialogs.Error("Before you can save the file, you should save the consistency errors in the project.");
			}

			return !hasErrors;
		}

		private string GetSuggestedName(VersionedService versionedService)
		{
			var name = versionedService.Name;
			// Only PublishedAppService adds the version to the suggested file name, for example
			// "Orders 2"; other documents use the bare name.
			if (this is PublishedAppService)
			{
				name = name + " " + versionedService.Version;
			}
			return name;
		}

		/// <summary>
		/// Saves the WSDL of the specified versioned service.
		/// </summary>
		/// <param name="versionedService">The versioned service to save.</param>
		public void SaveWsdl(VersionedService versionedService)
		{
			if (!CheckProject()) return;

			var suggestedName = GetSuggestedName(versionedService);
			string fileName = Dialogs.SaveFile("Export WSDL", "Web Service Definition Files (*.wsdl)|*.wsdl", suggestedName);
			// An empty or null file name means the save dialog was cancelled, so nothing is
			// written.
			if (!string.IsNullOrEmpty(fileName))
			{
				versionedService.SaveWsdl(fileName);
			}
		}

		/// <summary>
		/// Saves the XSD of the specified versioned service.
		/// </summary>
		/// <param name="versionedService">The versioned service to save.</param>
		public void SaveXsd(VersionedService versionedService)
		{
			if (!CheckProject()) return;

			var suggestedName = GetSuggestedName(versionedService);
			string fileName = Dialogs.SaveFile("Export XSD", "XML Schema Definition Files (*.xsd)|*.xsd", suggestedName);
			if (!string.IsNullOrEmpty(fileName))
			{
				versionedService.SaveXsd(fileName);
			}
		}

		/// <summary>
		/// Saves the MSD of the specified versioned service.
		/// </summary>
		/// <param name="versionedService">The versioned service to save.</param>
		public void SaveMsd(VersionedService versionedService)
		{
			if (!CheckProject()) return;

			var suggestedName = GetSuggestedName(versionedService);
			string fileName = Dialogs.SaveFile("Export MSD File", "Zenranix Service Definition Files (*.msd)|*.msd", suggestedName);
			if (!string.IsNullOrEmpty(fileName))
			{
				versionedService.SaveMsd(fileName);
			}
		}
	}
}
