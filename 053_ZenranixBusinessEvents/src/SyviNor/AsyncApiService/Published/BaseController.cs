/*
 * Stores the IModel given at construction in a public field that cannot be reassigned afterward.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Published {
    public class BaseController {
        public readonly IModel model;

        public BaseController(IModel model)
        {
            this.model = model;
        }
    }
}
