/*
 * Entry points for recording application events: a general one, shortcuts for microflow objects
 * that are created or deleted, and a flush.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public interface IApplicationEventRegistry
    {
        Task Register(IApplicationEvent applicationEvent);
        Task RegisterMicroflowObjectDeleted(System.Guid deletedObjectId, Zenranix.Modeler.Common.IDocument containingDocument);
        Task RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
        /// <summary>
        /// Sends whatever the listeners still hold.
        /// </summary>
        Task FlushAsync();
    }
}
