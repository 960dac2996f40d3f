using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.StudioPro.ExtensionsAPI.Build;

/// <summary>
/// Base class for plug-ins that take part in the build; every hook is virtual with a do-nothing
/// default, so a subclass overrides only what it needs.
/// </summary>
public abstract class BuildExtension : ExtensionBase
{
    /// <summary>
    /// Default returns a fresh empty object, so the build state handed back later is never null
    /// unless an override returns null.
    /// </summary>
    public virtual object ProcessModelBeforeBuild(IModel model)
    {
        return new object();
    }

    /// <summary>
    /// Falls back to the single-argument overload, so an extension that ignores the deployment mode
    /// only needs to override that one.
    /// </summary>
    public virtual object ProcessModelBeforeBuild(IModel model, DeploymentMode deploymentMode)
    {
        return ProcessModelBeforeBuild(model);
    }

    /// <summary>
    /// Some microflows have 'mock stereotypes' applied. Examples are MxJava and MxUI mocks.
    /// These are from runtime modules. For microflows, the mappings between the justification ID's and the mock stereotypes
    /// are dynamic. This method gets called after the apps are deployed and give you an opportunity to try and 'repair' those
    /// microflows, and have them reference the proper runtime. In the absence of a new justification ID, the microflow references
    /// a mock, which will throw an error at runtime. 
    /// </summary>
    /// <param name="buildState">The build state object you returned from ProcessModelBeforeBuild</param>
    public virtual void PostProcessGenerationResult(IModel model, object buildState)
    {
    }
}
