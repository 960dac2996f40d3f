using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions {
    /// <summary>
    /// Decides which parameter types a background (queued) microflow call may take.
    /// </summary>
    public class QueueHelpers {
        /// <summary>
        /// Returns None when the type is allowed, otherwise a label for the error message.
        /// </summary>
        public static Option<string> UnsupportedMicroflowParameterType(DataType type, IHasContext context) {
            if (type.IsBoolean || type.IsNumeric || type.Kind == DataTypeKind.String || type.Kind == DataTypeKind.DateTime || type.IsEnumeration) {
                return Option.None;
            } else if (type.IsList) {
                return Option.Some("List of objects");
            } else if (type.IsObject) {
                var entity = type.EntityId.Resolve<IEntity>(context);
                // Persistable entities are allowed; remote and non-persistent ones are not.
                if (entity.Persistable) {
                    return Option.None;
                }
                if (entity.IsRemote) {
                    return Option.Some("Remote entity");
                }
                return Option.Some("Non-persistent entity");
            } else {
                // Any other kind is reported by its own string form.
                return Option.Some(type.ToString());
            }
        }
    }
}
