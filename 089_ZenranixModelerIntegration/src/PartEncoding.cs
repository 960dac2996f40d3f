using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Class contains the Xsd Type (with namespace prefix) and the name of the part
    /// </summary>
    [ModelClass("WebServices", "PartEncodingImpl", SdkName = "WebServices$PartEncoding")]
    public sealed class PartEncoding : 
        DocumentObject<IOperationInfo>, IPartEncoding
    {
        /// <summary>
        /// Empty defaults keep both required properties non-null before the builder assigns them.
        /// </summary>
        public const string DEFAULT_PART_NAME = "";
        public const string DEFAULT_PART_XSD_TYPE = "";


        /// <summary>
        /// Name of the message part
        /// </summary>
        private string partName;


        /// <summary>
        /// Xsd Type of the parameter (with xmlns namespace prefix)
        /// </summary>
        private string partXsdType;



        /// <summary>
        /// Both fields start empty so a newly created encoding is valid before PartName and
        /// PartXsdType are set.
        /// </summary>
        public PartEncoding(IOperationInfo container)
            : base(container)
        {
            partName = DEFAULT_PART_NAME;
            partXsdType = DEFAULT_PART_XSD_TYPE;
        }


        /// <summary>
        /// The name of the message part
        /// </summary>
        [ModelProperty("PartName",
            RetentionType.Required,
            SdkName = "partName")]
        public string PartName
        {
            get { return partName; }
            set
            {
                partName = value;
            }
        }


        /// <summary>
        /// The type of the message part
        /// </summary>
        [ModelProperty("PartXsdType", 
            RetentionType.Required,
            SdkName      = "partXsdType")]
        public string PartXsdType
        {
            get { return partXsdType; }
            set
            {
                // Holds the qualified name text, e.g. the ToString of an XmlQualifiedName, which
                // includes the namespace.
                partXsdType = value;
            }
        }
    }
}
