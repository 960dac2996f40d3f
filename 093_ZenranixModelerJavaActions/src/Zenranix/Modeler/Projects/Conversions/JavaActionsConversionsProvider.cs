/*
 * Supplies the one-time conversions for Java actions, which currently consist of the queue
 * settings conversion, along with this provider's weight.
 */
using System.Collections.Generic;
using Zenranix.Modeler.JavaActions.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
    [Service]
    internal class JavaActionsConversionsProvider : IOneTimeConversionProvider
    {
        #region IOneTimeConversionProvider members

        public IEnumerable<IOneTimeConversion> Conversions => new OneTimeConversionBase[] { new JavaActionQueueSettingsConversion() };

        /// <summary>
        /// The weight is fixed at 1.
        /// </summary>
        public int Weight => 1;

        #endregion
    }
}
