/*
 * Persisted model object owned by an OperationInfo that stores a part name and its XSD type as two
 * indexed strings. The properties are protected, so only this class and its subclasses read or
 * change the values after construction.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
    [ModelClass("WebServices", "PartEncoding")]
    public class PartEncoding : DocumentObject<OperationInfo>
    {
        private string partName;
        private string partXsdType;

        public PartEncoding(OperationInfo container, string partName, string partXsdType)
            : base(container)
        {
            this.partName = partName;
            this.partXsdType = partXsdType;
        }

        /// <summary>
        /// Both values start as empty strings, so an instance made this way names no part and no
        /// type until the properties are set.
        /// </summary>
        public PartEncoding(OperationInfo container)
            : this(container, "", "")
        {
        }

        [ModelProperty("PartName", RetentionType.Index)]
        protected string PartName
        {
            get { return partName; }
            set { partName = value; }
        }

        [ModelProperty("PartXsdType", RetentionType.Index)]
        protected string PartXsdType
        {
            get { return partXsdType; }
            set { partXsdType = value; }
        }
    }
}
