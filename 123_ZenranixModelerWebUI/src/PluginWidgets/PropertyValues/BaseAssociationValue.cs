/*
 * Holds a widget property value bound to an association path and writes it out as association
 * parameters. Subclasses call WriteAssociationParameters inside their own property writer. That
 * call splits the path into a relative prefix, an owning entity and an association name, then adds
 * the association type, the endpoint entity and the selectable-objects identifier.
 */
#region Using

using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

#endregion

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
    [Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "BaseAssociationValue")]
    public abstract class BaseAssociationValue : PropertyValue
    {
        protected readonly EntityPath associationPath;
        private readonly string selectableObjectsId;

        protected BaseAssociationValue(IDocumentObject container, EntityPath associationPath, string selectableObjectsId) : base(container)
        {
            this.associationPath = associationPath;
            this.selectableObjectsId = selectableObjectsId;
        }

        private (string Path, string Entity, string Attribute) GetPathElements()
        {
            // For a path whose text splits into A/B/C/D, the relative path keeps A/B, dropping the
            // last two segments and rejoining the rest with slashes.
            var fullPath = associationPath.ToString().Split('/');
            var currentStep = associationPath.Steps.Last();
            var previousStep = associationPath.Steps.Reverse().Skip(1).FirstOrDefault();
            var relativePath = fullPath.Take(fullPath.Length - 2).Separated("/");
            // A one-step path has no previous step, so the entity falls back to the one enclosing
            // this value, and it can still be null.
            var entity = previousStep?.EntityId?.FullName ?? this.FindEnclosingEntity()?.FullName;
            return (relativePath, entity,
                currentStep.AssociationId.FullName);
        }

        protected AssociationType AssociationType
        {
            get
            {
                // Resolved anew on each access and not cached; Last throws if the path has no
                // steps.
                var step = associationPath.Steps.Last();
                var container = step.EntityId.Resolve(this);
                var association = step.AssociationId.ResolveSystemAware(this, container);
                return association.Type;
            }
        }

        protected void WriteAssociationParameters(IJsObjectWriter paramWriter)
        {
            // Every subclass calling this gets the same six property names in its output.
            var (path, entity, attribute) = GetPathElements();
            paramWriter.Property("type").WriteValue(AssociationType.ToString());
            paramWriter.Property("entity").WriteValue(entity);
            paramWriter.Property("path").WriteValue(path);
            paramWriter.Property("attribute").WriteValue(attribute);
            paramWriter.Property("endpointEntity").WriteValue(associationPath.EndPointId.FullName);
            paramWriter.Property("selectableObjectsId").WriteValue(selectableObjectsId);
        }
    }
}
