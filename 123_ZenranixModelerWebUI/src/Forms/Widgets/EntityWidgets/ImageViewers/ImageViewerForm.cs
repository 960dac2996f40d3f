/*
 * Builds the properties form for a dynamic image viewer. Each control reads and writes one widget
 * property through its Get and Set lambdas: the default image, the width, the height and whether
 * the image shows as a thumbnail. The base class adds its general controls after these. The events
 * section lets the user pick one of three click behavior types, then lets the current behavior add
 * its own controls to the same group.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using System.Collections.Generic;
using System;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
    internal class ImageViewerForm : EntityWidgetForm<DynamicImageViewer, DynamicImageViewerView>
    {
        public ImageViewerForm(DynamicImageViewerView view) : base(view) { }

        protected override void CollectGeneralControls(IGroup group)
        {
            group.AddIdentifierSelector<ImageIdentifier, MxImage>(
                Element,
                "Default image",
                id => CommonSelectors.SelectImage(Element, id)
            ).Get(() => Element.DefaultImageId)
             .Set(v => Element.DefaultImageId = v)
             ;
            // Width and height accept 0 to 10000 in steps of 1, and their default value is 0.
            group.AddNumericUpDown("Width", 0, 10000, 1)
                .Get(() => Element.Width)
                .Set(v => Element.Width = v)
                .DefaultValue(0)
                ;
            group.AddNumericUpDown("Height", 0, 10000, 1)
                .Get(() => Element.Height)
                .Set(v => Element.Height = v)
                .DefaultValue(0)
                ;
            // The default value sets ShowAsThumbnail to true.
            group.AddRadioButtonsBool(
                "Show",
                "Thumbnail", "Full image",
                false
            ).Get(() => Element.ShowAsThumbnail)
             .Set(v => Element.ShowAsThumbnail = v)
             .DefaultValue(true)
             ;

            // Runs last, so the base class's general controls appear after the image-specific
            // ones.
            base.CollectGeneralControls(group);
        }

        protected override void CollectEventsControls( IGroup grp )
        {
            var list = new List<Type> { typeof( OnClickNothing ), typeof( OnClickMicroflow ), typeof( OnClickEnlarge ) };
            // Choosing a type replaces the behavior with a fresh instance built by
            // DynamicImageViewer.FromType.
            grp.AddRadioButtons( "On click", list, type => Description.Type(type), false )
                .Get( () => Element.OnClickBehavior.GetType() )
                .Set( v => Element.OnClickBehavior = DynamicImageViewer.FromType( Element, v ) )
                .DefaultValue( DynamicImageViewer.DEFAULT_CLICK_BEHAVIOR_TYPE )
                ;
            // Adds the controls of whichever behavior is set while this method runs, after the "On
            // click" selector.
            Element.OnClickBehavior.CollectControls( grp );
        }
    }
}
