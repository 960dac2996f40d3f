/*
 * Base document for a published service that owns an undo-aware list of numbered versions.
 * LatestVersionNumber and LatestVersion are computed from that list on every read, and Check
 * reports duplicate version numbers and any Draft version that is not the latest. Adding and
 * removing go straight to the list. DeleteVersionedService asks for confirmation first and wraps
 * the removal in an undoable step, and EditVersionedService opens a version form inside a
 * transaction on this document.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices
{
    [ModelClass("WebServices", "PublishedServiceBase")]
    public class PublishedServiceBase : NamedDocument
    {
        #region Constructors  

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedServiceBase"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="name">The name.</param>
        public  PublishedServiceBase(IFolder container, string name) :base(container,name)
        {
            // The list is created here, and the deserialization constructor chains to this one, so
            // the list exists on both paths.
            _versionedServices = new UndoAwareList<VersionedService>(this);
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PublishedServiceBase"/> class.
		/// </summary>
		/// <remarks>
		/// Only called upon deserialization!
		/// </remarks>
		[UsedImplicitly]
		protected PublishedServiceBase(FolderBase container)
			: this(container, "")
		{
		}

        #endregion


        #region Properties    

        /// <summary>
        /// Set of protocols supported by the exposed web service. We currently only support
        /// "soap1" (SOAP 1.1).
        /// </summary>
        public static readonly IList<string> SupportedProtocols = ListUtil.New("soap1");

		private readonly UndoAwareList<VersionedService> _versionedServices;

        /// <summary>
        /// Stored under the model property name VersionedWebServices, which differs from the C#
        /// property name.
        /// </summary>
        [ModelProperty("VersionedWebServices", RetentionType.All)]
		public IList<VersionedService> VersionedServices
		{
			get
			{
				return _versionedServices;
			}
		}

        /// <summary>
        /// Returns 0 for an empty list, otherwise the highest number; for example, versions 0, 2
        /// and 1 give 2. It also returns 0 when the only version is numbered 0.
        /// </summary>
        public int LatestVersionNumber
        {
            get
            {
                if (!this.VersionedServices.Any())
                {
                    return 0;
                }
                
                return this.VersionedServices.Max(a => a.VersionNumber);
            }
        }

	    public VersionedService LatestVersion
        {
            get
            {
                if (!this.VersionedServices.Any())
                {
                    return null;
                }

                // If several versions share the highest number, the first one in list order is
                // returned; Check reports such duplicates.
                return this.VersionedServices.First(v => v.VersionNumber == this.LatestVersionNumber);
            }
        }
	    
	    #endregion
	    
        #region Methods

        /// <summary>
        /// Performs generic and document specific (user-defined) checks.
        /// </summary>
        public override void Check(Problems problems)
        {
            // Groups the versions by number; each key with more than one version produces one
            // error placed at all of those versions.
            var duplicateVersions = this.VersionedServices.DuplicatesAsDictionary(m => m.VersionNumber);
            foreach (var duplicateVersion in duplicateVersions)
            {
                problems.AddError("Duplicate Published Service version '{0}'.", duplicateVersion.Key).AtMany(duplicateVersion.Value);
            }

			// With no versions LatestVersion is null, but then nothing is compared; a Draft
			// version that shares the top number but is not the one LatestVersion picks is also
			// reported.
			var draftVersions = this.VersionedServices.Where(m => m.AppServiceState == AppServiceState.Draft && m != this.LatestVersion).ToList();
			foreach (var draftVersion in draftVersions)
			{
				problems.AddError("Only the latest version can have a '{0}' status.", AppServiceState.Draft).At(draftVersion);
			}
        }

        public void AddVersionedService(VersionedService versionedService)
        {
            this.VersionedServices.Add(versionedService);
        }

        public void RemoveVersionedService(VersionedService versionedService)
        {
            this.VersionedServices.Remove(versionedService);
        }

        /// <summary>
        /// Edits the versioned service.
        /// </summary>
        /// <param name="versionedService">The versioned service.</param>
        /// <param name="editOperation">The operation to edit.</param>
        /// <param name="editable">Whether the versioned service can be changed.</param>
        public bool EditVersionedService(VersionedService versionedService, PublishedOperation editOperation, bool editable)
        {
        	// The form is told whether this is a PublishedAppService, so subclasses share this
        	// method.
        	bool isAppService = (this is PublishedAppService);
            VersionedServiceForm form = new VersionedServiceForm(versionedService, editOperation, editable, isAppService);
            
            return form.ShowDialogInTransaction(this, "edit service");
        }

        public void DeleteVersionedService(VersionedService versionedService)
        {
            // Nothing is removed if the warning is declined; otherwise the removal is a single
            // undo step.
            if (Dialogs.AskWarning("Are you sure you wish to delete this version? This will disable external sources from connecting to this service."))
            {
                UndoManager.Do(this, "remove service version", () => this.RemoveVersionedService(versionedService));
            }
        }
        #endregion

    }
}
