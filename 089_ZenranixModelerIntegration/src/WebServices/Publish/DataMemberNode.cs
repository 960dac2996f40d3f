/*
 * Provides the shared state of editing tree nodes: a checked flag, an optional flag, an element
 * name and the owning DataMemberTree. Concrete nodes supply display data and BuildDataMember,
 * which returns null for parts that are not to be saved.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public abstract class DataNode
    {
        public abstract string Name { get; }
    }

    public abstract class DataMemberNode : DataNode
    {
        bool isChecked;
        bool isOptional;

        readonly DataMemberTree model;

        protected DataMemberNode(DataMemberTree model, string elementName)
        {
            this.model = model;
            this.ElementName = elementName;
        }

        [UsedImplicitly]
        public abstract string Type { get; }

        [UsedImplicitly]
        public abstract Image Image { get; }

        /// <summary>
        /// The default returns a new empty list on every call, so adding to it changes nothing;
        /// only nodes overriding it have real children.
        /// </summary>
        public virtual List<DataMemberNode> Children
        {
            get
            {
                return new List<DataMemberNode>();
            }
        }

        public virtual bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
            }
        }

        protected DataMemberTree Model
        {
            get
            {
                return model;
            }
        }

        public string ElementName
        {
            get;
            set;
        }

        [UsedImplicitly]
        public virtual bool IsOptional
        {
            get
            {
                return isOptional;
            }
            set
            {
                isOptional = value;
            }
        }

        internal void CheckWithoutEvents()
        {
            // Writes the field directly, bypassing the virtual IsChecked setter, so an override
            // such as DataAssociationNode's does not rebuild children or raise tree events.
            isChecked = true;
        }

        internal void MakeOptionalWithoutEvents()
        {
            this.IsOptional = true;
        }

        internal abstract DataMember BuildDataMember(IDocumentObject container);
    }
}
