using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class AppServiceEditor : UIFrameworkTabbedEditorControl
	{
        #region Fields
        private PublishedAppService publishedAppService;
        #endregion

		#region Constructors    
		/// <summary>
		/// Initializes a new instance of the <see cref="AppServiceEditor"/> class.
		/// </summary>
		/// <param name="publishedAppService">The published application service.</param>
		public AppServiceEditor(PublishedAppService publishedAppService) : base(publishedAppService, publishedAppService.Name)
		{
            this.publishedAppService = publishedAppService;

            PublishedAppServiceSpec spec = new PublishedAppServiceSpec(publishedAppService);
            Init(spec);
        }
		#endregion
		
		#region Methods    
		/// <summary>
		/// Presents the given object to the user. This should be called when an object has been added to
		/// the editor, but also when a request is made to find the 'active' object.
		/// </summary>
		/// <param name="obj">The object to show.</param>
		public override void FocusElement(IDocumentObject obj)
		{
		    if (obj is Microflow)
		    {
                Microflow microflow = obj as Microflow;

                VersionedService version;
                
				// A Draft latest version is reused; otherwise a new draft is created as one undo
				// step before the microflow is added.
				if (publishedAppService.LatestVersion != null && publishedAppService.LatestVersion.AppServiceState == AppServiceState.Draft)
                {
                    version = publishedAppService.LatestVersion;
                }
                else
                {
					UndoManager.Do(publishedAppService, "create draft version", () => publishedAppService.CreateVersion(false));
                    version = publishedAppService.LatestVersion;
                }

                // The latest version can still be null if creating a version made none.
                if (version != null)
                {
                    var operation = version.AddEntry(microflow, false);
                    publishedAppService.EditVersionedService(version, operation, true);
                }
			}
		    else if (obj is PublishedOperation)
		    {
		        PublishedOperation operation = obj as PublishedOperation;
		        
		        // An operation's container is its versioned service; editing is only offered when
		        // that version belongs to a published app service.
		        VersionedService version = operation.Container;
		        
		        PublishedAppService appservice = version.Container as PublishedAppService;

				if (appservice != null)
				{
					// Only Draft versions open for editing; other versions open read-only.
					appservice.EditVersionedService(version, operation, version.AppServiceState == AppServiceState.Draft);
				}
		    }
		}
    }
    #endregion
}
