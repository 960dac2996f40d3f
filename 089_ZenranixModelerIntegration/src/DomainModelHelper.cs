/*
 * Measures how tall an entity box is drawn on the domain model diagram. CalculateHeight builds a
 * throwaway ObjectView on the UI thread through Eto's Application.Invoke and passes it to
 * ObjectPainter for measuring. The view carries the entity name, border and background colours and
 * one group of attribute rows with their icons. Colours are chosen by remote first, then by
 * persistable or not.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using StyleSheet = Zenranix.Modeler.Core.View.DomainModels.StyleSheet;

namespace Zenranix.Modeler.Integration
{
    public static class DomainModelHelper
    {
        private const int ENTITY_WIDTH = 150;

        private static readonly Image eventIcon = Icons.EventsActive_Half;
        private static readonly Image microflowIcon = Icons.Microflow_Half;
        private static readonly Image validationRuleIcon = Icons.Check_Half;
    
        /// <summary>
        /// The selection affects only the IsSelected flags; a null selection marks nothing
        /// selected.
        /// </summary>
        private static ObjectView CreateView(this IEntity entity, Common.Selection selection = null, bool includeInheritedAttrs = false)
        {
            var ev = new ObjectView(entity, entity.Name, ENTITY_WIDTH, GetBorderColor(entity), GetBackgroundColor(entity))
            {
                IsSelected = selection != null && selection.Contains(entity),
                Location = entity.Location
            };
                
            if (entity.EventHandlers.Count > 0)
            {
                ev.LeftImage = eventIcon;
            }

            var group = new ObjectItemGroup();
            // Cast throws InvalidCastException if any returned attribute is not an Attr.
            foreach (var attribute in entity.GetAttributes(includeInheritedAttrs, true).Cast<Attr>())
            {
                var item = new ObjectItem(attribute, attribute.Name + " (" + Description.Type(attribute.Type, false) + ")");
                // Attributes returned here that are not in the entity's own Attributes list are
                // drawn in grey.
                if (entity.Attributes.All(a => a != attribute))
                {
                    item.Color = Color.FromArgb(0x60, 0x60, 0x60);
                }

                item.IsSelected = selection != null && selection.Contains(attribute);
                if (attribute.IsCalculated)
                {
                    item.RightImages = new List<Image>() {microflowIcon};
                }
                // This assigns a new list rather than adding to it, so an attribute that is both
                // calculated and validated shows only the validation icon.
                if (attribute.HasValidationRule())
                {
                    item.RightImages = new List<Image>() {validationRuleIcon};
                }

                group.Items.Add(item);
            }
            ev.Groups.Add(group);

            return ev;
        }

        private static Color GetBorderColor(IEntity entity)
        {
            return GetColor(entity, StyleSheet.EntityRemoteBorderColor, StyleSheet.EntityPersistableBorderColor, StyleSheet.EntityNonPersistableBorderColor);
        }

        private static Color GetBackgroundColor(IEntity entity)
        {
            return GetColor(entity, StyleSheet.EntityRemoteBackgroundColor, StyleSheet.EntityPersistableBackgroundColor, StyleSheet.EntityNonPersistableBackgroundColor);
        }

        private static Color GetColor(IEntity entity, Eto.Drawing.Color remoteColor, Eto.Drawing.Color persistableColor, Eto.Drawing.Color nonPersistableColor)
        {
            // A remote entity gets the remote colour whatever its Persistable flag; the Eto colour
            // is then converted with ToLegacy.
            return (entity.IsRemote ? remoteColor : entity.Persistable ? persistableColor : nonPersistableColor).ToLegacy();
        }

        public static int CalculateHeight(this IEntity entity, Common.Selection selection = null)
        {
            // Both building and measuring happen inside Invoke, so the work runs on the UI thread
            // and the height is returned to the caller.
            return Eto.Forms.Application.Instance.Invoke(() => ObjectPainter.CalculateHeight(entity.CreateView(selection)));
        }
    }
}
