/*
 * Contract that returns documents reached through indirect navigation, as an enumerable sequence.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public interface IIndirectNavigationsProvider
    {
        IEnumerable<IDocument> GetIndirectNavigations();
    }
}
