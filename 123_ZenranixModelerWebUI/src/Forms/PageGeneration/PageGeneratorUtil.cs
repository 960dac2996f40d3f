using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
    /// <summary>
    /// What the page generators share: which attributes of an entity get a widget, and unique
    /// names for the elements of a generated page.
    /// </summary>
    internal static class PageGeneratorUtil
    {
        /// <summary>
        /// Gives every named element of the generated page a unique name.
        /// </summary>
        public static void FixElementNames(FormBase form)
        {
            foreach (var element in form.GetAllStorageObjects<INamedElement>())
                element.UnsafeSetName(NamedElementUtil.GetUniqueName(element));
        }

        /// <summary>
        /// The attributes of the entity (inherited ones included, in order) of a type an input
        /// widget can show.
        /// </summary>
        public static List<IAttr> GetAttributesToGenerate(IEntity entity)
        {
            var allowedTypes = AttributeWidgetGenerator.AllowedAttributesConfig.AllowedAttributeTypes.ToList();
            return entity.GetAttributes().Where(attribute => allowedTypes.Contains(attribute.Type.GetType())).ToList();
        }

        /// <summary>
        /// The attributes to generate for a widget placed in the given element; the same wherever
        /// it is placed.
        /// </summary>
        public static List<IAttr> GetAttributesToGenerate(IEntity entity, IDocumentObject context)
        {
            return GetAttributesToGenerate(entity);
        }
    }
}
