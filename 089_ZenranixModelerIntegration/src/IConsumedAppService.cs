/*
 * Describes a consumed app service document: its service definition, app store origin, location,
 * timeout, actions and display details. Most stored values have both a property setter and a
 * separate Set method. Read-only members expose the implementation module, image, caption,
 * version, description, location, header authentication and documentation.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Security;
using ConstantIdentifier = Zenranix.Modeler.Constants.ConstantIdentifier;
using MicroflowIdentifier = Zenranix.Modeler.Microflows.MicroflowIdentifier;

namespace Zenranix.Modeler.Integration
{
    public interface IConsumedAppService : INamedDocument
    {
        /// <summary>
        /// StorageActions and Actions both expose action lists, while AddAction takes the concrete
        /// action type.
        /// </summary>
        IList<IAppServiceAction> StorageActions { get; }

        Msd Msd { get; set; }

        bool FromAppStore { get; set; }

        string AppStoreGuid { get; set; }

        string AppStoreVersionGuid { get; set; }

        string AppStoreVersion { get; set; }

        AppServiceLocationEnum AppServiceLocation { get; set; }

        /// <summary>
        /// The location constant is paired with the AppServiceLocation setting above.
        /// </summary>
        ConstantIdentifier LocationConstantId { get; set; }

        bool UseTimeOut { get; set; }

        /// <summary>
        /// TimeOut is paired with the UseTimeOut flag.
        /// </summary>
        int TimeOut { get; set; }

        void SetAppServiceLocation(AppServiceLocationEnum appServiceLocation);

        void SetLocationConstantId(ConstantIdentifier locationConstantId);

        void SetUseTimeOut(bool useTimeOut);

        void SetTimeOut(int timeOut);

        void SetMsd(Msd msd);

        void AddAction(AppServiceAction appServiceAction);

        IList<IAppServiceAction> Actions { get; }

        IModule ImplementationModule { get; }

        Image Image { get; }

        string Caption { get; }

        int Version { get; }

        string Description { get; }

        string Location { get; }

        HeaderAuthentication HeaderAuthentication { get; }

        string MsdDocumentation { get; }
    }
}
