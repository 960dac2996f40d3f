/*
 * Lets the user pick attributes from a remote entity's schema and add them to the entity. The
 * constructor builds one row for each schema attribute whose name is not already the remote name
 * of an existing attribute, so attributes that were imported earlier are not offered again. The
 * grid lets the user tick supported rows. OnOKPressed turns each ticked row into a new attribute
 * inside one Do call, taking its type, string length and value from the matching schema attribute.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Attribute = Zenranix.Modeler.Integration.DataContract.Schema.Attribute;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class AddRemoteAttributeForm : DocumentObjectForm<IEntity>
    {
        public AddRemoteAttributeForm([NotNull] IEntity element, Utility.IModelerVersionProvider modelerVersionProvider) : base(element)
        {
            // The entity's source must be a RemoteEntitySource, or this cast throws.
            Attributes = ((RemoteEntitySource)Element.Source).SchemaAttributes
                .Where(attribute => !ExistingAttributeNames.Contains(attribute.Name))
                .Select(attribute => new AttributeViewModel(attribute, modelerVersionProvider)).ToList();
        }
    
        public override string Title => "Add Attributes";
    
        public override string HelpPageName => "external-entities#attributes";
    
        /// <summary>
        /// Matches on RemoteName rather than Name, because OnOKPressed may change the local name
        /// when it replaces invalid characters or makes it unique. Every attribute is assumed to be
        /// an Attr.
        /// </summary>
        private IEnumerable<string> ExistingAttributeNames => Element.Attributes.Cast<Attr>().Select(attr => attr.RemoteName);
    
        private IEnumerable<AttributeViewModel> Attributes { get; }
    
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var groupBox = grp.AddGroupBox("Selection");
            groupBox.AddLabel("Select the attributes to add to this entity.");
            groupBox.AddGrid("Remote Attributes", () => Attributes, InitGrid, 200);
        }
    
        private void InitGrid(Controls.Grids.IEtoGridConfig<AttributeViewModel> config)
        {
            // Rows whose attribute is unsupported keep a read-only check box, and the check-all
            // and uncheck-all buttons below skip them, so they cannot be ticked from this grid.
            config.AddCheckBoxColumn("", 30, attr => attr.IsSelected)
                .Set((attribute, val) => attribute.IsSelected = val)
                .Editable(attr => attr.IsSupported)
                .FixedWidth();
            config.AddTextColumn("Name", 200, attr => attr.Name);
            config.AddTextColumn("Type", 200, attr => attr.Type);
            config.AddTextColumn("Summary", 200, GetAttributeSummary);
    
            config.AddToolCheckAllButton(item =>
            {
                if (item.IsSupported)
                    item.IsSelected = true;
            });
    
            config.AddToolUncheckAllButton(item =>
            {
                if (item.IsSupported)
                    item.IsSelected = false;
            });
        }
    
        public override bool OnOKPressed()
        {
            Element.Do("add attribute", () =>
            {
                foreach (var remoteAttribute in Attributes.Where(model => model.IsSelected))
                {
                    // The list of taken names is rebuilt on every pass, so attributes added
                    // earlier in this loop count too. Two remote names that reduce to the same
                    // valid name therefore get distinct local names.
                    var name = StringUtil.GetUniqueName(NameUtil.ReplaceInvalidChars(remoteAttribute.Name, true), Element.Attributes.Select(a => a.Name).ToList());
                    var type = remoteAttribute.Type.ToAttributeType();
                    var attribute = new Attr(Element, name, type);
                    var remoteEntitySource = (RemoteEntitySource)Element.Source;
                    // If no schema attribute has this name, schemaAttribute is null, the length
                    // step is skipped and null is passed to AttributeValue.
                    var schemaAttribute = remoteEntitySource.SchemaAttributes.FirstOrDefault(a => a.Name == remoteAttribute.Name);

                    // Only a string type mapped from a string schema type takes the schema's
                    // maximum length.
                    if (type is StringAttributeType stringAttribute && schemaAttribute?.ZenranixType is Zenranix.Modeler.Integration.DataContract.Schema.StringZenranixType stringZenranixAttribute)
                        stringAttribute.Length = stringZenranixAttribute.MaxLength;
                    attribute.Value = remoteEntitySource.AttributeValue(schemaAttribute, attribute);
                    Element.AddAttribute(attribute, -1);
                }
            });
            return true;
        }
    
        private string GetAttributeSummary(AttributeViewModel attributeViewModel)
        {
            // Returns null when the source is not remote, no schema attribute has this name, or it
            // has no documentation.
            if (!(Element.Source is RemoteEntitySource remoteEntitySource))
                return null;
            var attribute = remoteEntitySource.SchemaAttributes.FirstOrDefault(a => a.Name == attributeViewModel.Name);
            return attribute?.Documentation?.Summary;
        }
    }
}
