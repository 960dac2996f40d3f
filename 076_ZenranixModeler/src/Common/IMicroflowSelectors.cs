using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// A service for specifying microflow settings
    /// </summary>
    public interface IMicroflowSelectors
    {
        /// <summary>
        /// Dialog to select a microflow from project/other module
        /// </summary>
        /// <param name="context">Context object of the dialog</param>
        /// <param name="initialMicroflow">Initial microflow</param>
        /// <param name="parameters">microflow should have all listed parameters with right type</param>
        /// <param name="returnType">microflow should return the type</param>
        /// <param name="allowNone">Flag indicated if "none" should be possible</param>
        /// <param name="shouldAskNameOnly">Flag indicating that user should only be asked for the microflow name</param>
        SelectorResult<IMicroflow> SelectMicroflow([NotNull] IDocumentObject context, IMicroflow initialMicroflow,
            IEnumerable<NameAndType> parameters, DataType returnType, bool allowNone = true, bool shouldAskNameOnly = false);
    }
}
