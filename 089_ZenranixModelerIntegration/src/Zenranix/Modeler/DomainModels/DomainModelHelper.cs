/*
 * Turns an entity into an ObjectView 150px wide, coloured by whether it is persistable and marked
 * with an event icon when it has event handlers. Its attributes are listed as a single group. That
 * view is used to compute the entity's drawn height through ObjectPainter.
 */
using System;
using System.Linq;
using System.Drawing;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels 
{
    public static class DomainModelHelper
    {
        private const int ENTITY_WIDTH = 150;

        static readonly Image eventIcon = Properties.Resources.event_small;
        static readonly Image microflowIcon = Properties.Resources.microflow_small;
        static readonly Image validationRuleIcon = Properties.Resources.check_small;

        private static ObjectView CreateView(this IEntity entity, Selection selection = null, bool includeInheritedAttrs = false)
        {
            var result = new ObjectView(entity, entity.Name, ENTITY_WIDTH);
            result.BackgroundColor = entity.Persistable ? StyleSheet.EntityPersistableBackgroundColor : StyleSheet.EntityNonPersistableBackgroundColor;
            result.IsSelected = selection != null && selection.Contains(entity);
            result.Location = entity.Location;
            if(entity.EventHandlers.Count > 0)
            {
                result.LeftImage = eventIcon;
            }

            //Draw attributes
            var group = new ObjectItemGroup();
            // includeInheritedAttrs defaults to false, and CalculateHeight never passes it, so the
            // height counts only the attributes GetAttributes returns by default.
            foreach (Attr attribute in entity.GetAttributes(includeInheritedAttrs).Cast<Attr>())
            {
                var item = new ObjectItem(attribute, $"{attribute.Name} ({Description.Type(attribute.Type)})");
                // Attributes that GetAttributes returns but entity.Attributes does not hold are
                // greyed out.
                if (entity.Attributes.All(a => a != attribute))
                    item.Color = Color.FromArgb(0x60, 0x60, 0x60);

                item.IsSelected = selection != null && selection.Contains(attribute);

                if (attribute.MicroflowId != null)
                {
                    item.RightImage = microflowIcon;
                }
                // The validation rule icon is checked second, so it replaces the microflow icon
                // when both apply.
                if (attribute.HasValidationRule())
                {
                    item.RightImage = validationRuleIcon;
                }
                group.Items.Add(item);
            }
            result.Groups.Add(group);

            return result;
        }

        /// <summary>
        /// Selection only sets highlight flags, so the height depends on the attribute count alone.
        /// For example, 6 attributes give 7 rows.
        /// </summary>
        public static int CalculateHeight(this IEntity entity, Selection selection = null)
        {
            return ObjectPainter.CalculateHeight(CreateView(entity, selection));
        }
    }
}
