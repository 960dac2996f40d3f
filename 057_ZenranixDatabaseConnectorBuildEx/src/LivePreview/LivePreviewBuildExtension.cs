/*
 * Before a build, this exported build extension checks whether the deployment is local or debug,
 * and only then has RegisterAdminAction prepare the ExternalDatabaseConnector module for live
 * preview. RegisterAdminAction first resolves the module and checks its version constant against
 * the 5.3.0 minimum. It then finds a published REST service, searching every subfolder, and looks
 * up a Java action and a microflow by qualified name. Inside one model transaction it turns off
 * exclusion on all three documents and inserts a call to the Java action right after the
 * microflow's start. The documents are held in properties set during initialization, so the
 * editing steps depend on that having succeeded.
 */
using System.ComponentModel.Composition;
using Zenranix.StudioPro.ExtensionsAPI.Build;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Rest;

using System.Linq;
using Zenranix.DatabaseConnector.BuildExtension.ConsistencyErrorCheck;
using Zenranix.DatabaseConnector.BuildExtension.Properties;
using Zenranix.DatabaseConnector.BuildExtension.Utilities;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DatabaseConnector.BuildExtension.LivePreview;

[Export(typeof(Zenranix.StudioPro.ExtensionsAPI.Build.BuildExtension))]
internal class LivePreviewBuildExtension : Zenranix.StudioPro.ExtensionsAPI.Build.BuildExtension
{
    /// <summary>
    /// Created once per extension instance and reused on every build; its properties are
    /// overwritten on each Execute.
    /// </summary>
    private readonly RegisterAdminAction _registerAdminAction;

    [ImportingConstructor]
    private LivePreviewBuildExtension(IMicroflowService aMicroflowService)
    {
        _registerAdminAction = new RegisterAdminAction(aMicroflowService);
    }

    public override object? ProcessModelBeforeBuild(IModel model, DeploymentMode deploymentMode)
    {
        // Other deployment modes leave the model unchanged.
        if (IsLocalRun(deploymentMode)) 
        {
            _registerAdminAction.Execute(model);
        }
        // No result object is produced; the work happens by editing the model in place.
        return null;
    }

    private static bool IsLocalRun(DeploymentMode aDeploymentMode)
    {
        return aDeploymentMode == DeploymentMode.Local || aDeploymentMode == DeploymentMode.Debug;
    }
}

internal class RegisterAdminAction
{
    private const string JAVA_ACTION_NAME = "RegisterAdminAction";
    private const string MICROFLOW_NAME = "ACT_InitLivePreivew";

    /// <summary>
    /// Set by InitLivePreviewDocs and IsValidMPK and read with the null-forgiving operator later,
    /// so those reads rely on initialization having run first.
    /// </summary>
    private IModel? Model { get; set; }

    private IModule? Module { get; set; }

    private IMicroflowService MicroflowService { get; }

    /// <summary>
    /// Assigned only when initialization succeeds; Execute reads these only after that.
    /// </summary>
    public IPublishedRestService EDC_RestService { get; private set; } = null!;

    public IJavaAction EDC_JavaAction { get; private set; } = null!;

    public IMicroflow EDC_Microflow { get; private set; } = null!;

    [ImportingConstructor]
    public RegisterAdminAction(IMicroflowService aMicroflowService)
    {
        MicroflowService = aMicroflowService;
    }

    /// <summary>
    /// Returns false without throwing when the module is missing or too old; a missing document
    /// throws MxNotFoundException instead.
    /// </summary>
    private bool InitLivePreviewDocs(IModel aModel)
    {
        Model = aModel;

        if (!IsValidMPK())
        {
            return false;
        }

        EDC_RestService = GetPublishedRestService("DbService");
        EDC_JavaAction = GetDocument<IJavaAction>(JAVA_ACTION_NAME);
        EDC_Microflow = GetDocument<IMicroflow>(MICROFLOW_NAME);

        return true;
    }

    private bool IsValidMPK()
    {
        Module = Model!.ToQualifiedName<IModule>("ExternalDatabaseConnector").Resolve();
        if (Module == null)
        {
            return false;
        }

        // A missing version constant throws, whereas a missing module only returns false.
        var edcVersion = Model.ToQualifiedName<IConstant>("ExternalDatabaseConnector.ExternalDatabaseConnectorVersion").Resolve()
                         ?? throw new PritaVexModuleException(BuildErrorMessages.EDBC_MODULE_VERSION_CONSTANT_MISSING);
        // A negative result means older than the minimum: "5.2.9" is rejected, "5.3.0" and above
        // pass.
        if (MxVersion.CheckRuntimeModuleCompatibility(edcVersion.DefaultValue) < 0)
        {
            return false;
        }

        return true;
    }
    
    private T GetDocument<T>(string aNameOfTheDocument) where T : class
    {
        // For example "RegisterAdminAction" resolves as
        // "ExternalDatabaseConnector.RegisterAdminAction", while the error message uses only the
        // short name.
        string documentName = string.Concat("ExternalDatabaseConnector", ".", aNameOfTheDocument);
        T document = Model!.ToQualifiedName<T>(documentName).Resolve();
        return Validate<T>(aNameOfTheDocument, document);
    }

    private static T Validate<T>(string aNameOfTheDocument, T document) where T : class
    {
        string notFoundError = "The following document '" + aNameOfTheDocument +
                               "' is not found, in the ExternaDatabaseConnector module.";
        
        return document ?? throw new MxNotFoundException(notFoundError);
    }
    
    public void Execute(IModel? aModel)
    {
        if (aModel == null || !InitLivePreviewDocs(aModel))
        {
            return;
        }

        // Commit is the last step, so an exception from the insertion stops the changes before
        // they are committed.
        using var transaction = Model!.StartTransaction("Add startup actions.");
        EDC_RestService.Excluded = false;
        EDC_JavaAction.Excluded = false;
        
        EDC_Microflow.Excluded = false;
        AddRegisterAmdinActionJavaActionToMicroflow();
        transaction.Commit();
    }
    
    private void AddRegisterAmdinActionJavaActionToMicroflow()
    {
        var startActivity = Model!.Create<IActionActivity>();
        var javaAction = Model.Create<IJavaActionCallAction>();
        javaAction.JavaAction = EDC_JavaAction.QualifiedName;        
        startActivity.Action = javaAction;

        // Throws MxException if the service cannot place the activity after the microflow's start.
        if (!MicroflowService.TryInsertAfterStart(EDC_Microflow, startActivity))
        {
            throw new MxException($"Generating JavaAction in {EDC_Microflow} microflow failed.");
        }
    }
    
    private IPublishedRestService GetPublishedRestService(string aNameOfTheDocument)
    {
        IPublishedRestService? publishedRest = GetDocumentOfTypeRecursive<IPublishedRestService>(Module!, aNameOfTheDocument);
        return Validate(aNameOfTheDocument, publishedRest);
    }
    
    private T? GetDocumentOfTypeRecursive<T>(IFolderBase folderBase, string documentName) where T : class, IDocument
    {
        // Depth-first search: documents in the current folder are checked first, then each
        // subfolder in order, and the first match wins.
        var document = folderBase.GetDocuments().OfType<T>().FirstOrDefault(d => d.Name == documentName);
        if (document != null) return document;

        // Select is lazy, so FirstOrDefault stops visiting folders once a match is found.
        return folderBase.GetFolders().Select(folder => GetDocumentOfTypeRecursive<T>(folder, documentName)).FirstOrDefault(d => d != null);
    }
}
