/*
 * An internal contract for model-share URLs; AddUrl takes a URL string and returns a bool.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Sharing.Export
{
    internal interface IModelShareUrlManager
    {
        bool AddUrl(string url);
    }
}
