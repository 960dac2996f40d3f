/*
 * Value kind for attributes of an OQL view. It stores only a Reference string, empty by default,
 * and blocks editing and renaming. Through AttributeCapabilities, CanEdit and CanEditName are
 * therefore false, and CanEditStringLength also becomes false because this is not a MappedValue
 * and falls back to CanEdit. Check reports no problems.
 */
using System;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using ValueType = Zenranix.Modeler.DomainModels.ValueType;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "OqlViewValue", SdkName = "DomainModels$OqlViewValue")]
    public sealed class OqlViewValue : ValueType
    {
        public const string DEFAULT_REFERENCE = "";

        #region Private fields

        private readonly UndoAware<string> _reference;

        #endregion

        #region Constructors

        public OqlViewValue(Attr container) : base(container)
        {
            // Reference starts out as the empty DEFAULT_REFERENCE.
            _reference = new UndoAware<string>(this, DEFAULT_REFERENCE);
        }

        #endregion

        #region Storage handling

        [ModelProperty("Reference", Storage.RetentionType.Stored, SdkName = "reference")]
        public string Reference
        {
            get { return _reference.Value; }
            set { _reference.Value = value; }
        }

        #endregion

        #region ValueType override

        public override bool CanEdit
        {
            get { return false; }
        }

        public override bool CanEditName
        {
            get { return false; }
        }

        /// <summary>
        /// Adds nothing to problems, so these attributes never cause errors here.
        /// </summary>
        public override void Check(IProblems problems)
        {
            //OQL view attributes are always valid
        }

        #endregion
    }
}
