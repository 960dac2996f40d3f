/*
 * Holds the CORS settings of a published REST service as model properties. There are two optional
 * references to constants, for allowed origins and max age, and an authentication flag. Only
 * ConstantIdentifier references are stored. AllowedOrigins and MaxAge resolve them against this
 * object each time they are read. Check uses the resolved constants to require a string for
 * origins and an integer for max age. CollectUsages reports the same two references under readable
 * labels.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("CORS settings")]
    [SelectableElement]
    [ModelClass("Rest", "CorsConfiguration", SdkName = "Rest$CorsConfiguration", IndependentProperties = true)]
    public sealed class CorsConfiguration : DocumentObject<PublishedRestService>, ICheckable, IHasUsages
    {
        public const bool DEFAULT_ALLOW_AUTHENTICATION = true;

        /// <summary>
        /// All three values live in UndoAware wrappers owned by this object, and the public
        /// properties read and write them only through Value.
        /// </summary>
        private readonly UndoAware<ConstantIdentifier> _allowedOriginsId;
        private readonly UndoAware<bool> _allowAuthentication;
        private readonly UndoAware<ConstantIdentifier> _maxAgeId;

        /// <summary>
        /// The identifier is resolved again on every access, so Check resolves each constant
        /// several times. A null result means no usable constant, and Check then skips the type
        /// rule.
        /// </summary>
        public IConstant AllowedOrigins => IdentifierUtil.Resolve(AllowedOriginsId, this);
        public IConstant MaxAge => IdentifierUtil.Resolve(MaxAgeId, this);

        public void Check(IProblems problems)
        {
            // An unset constant is not an error; only a constant of the wrong type is. The error
            // is attached both to the constant and to these settings.
            if (AllowedOrigins != null && AllowedOrigins.DataType != DataType.String)
                problems.AddError(ProblemDescriptions.CE0187__ALLOWED_ORIGINS_MUST_BE_STRING)
                    .At(AllowedOrigins)
                    .At(this);

            if (MaxAge != null && MaxAge.DataType != DataType.Integer)
                problems.AddError(ProblemDescriptions.CE0188__MAX_AGE_MUST_BE_INTEGER)
                    .At(MaxAge)
                    .At(this);
        }

        public CorsConfiguration(PublishedRestService container)
            : base(container)
        {
            // Both constant references start unset, and authentication starts allowed through
            // DEFAULT_ALLOW_AUTHENTICATION.
            _allowedOriginsId = new UndoAware<ConstantIdentifier>(this, null);
            _allowAuthentication = new UndoAware<bool>(this, DEFAULT_ALLOW_AUTHENTICATION);
            _maxAgeId = new UndoAware<ConstantIdentifier>(this, null);
        }

        [ModelProperty("AllowedOrigins", SdkName = "allowedOrigins", Optional = true)]
        public ConstantIdentifier AllowedOriginsId
        {
            get { return _allowedOriginsId.Value; }
            set { _allowedOriginsId.Value = value; }
        }

        [ModelProperty("AllowAuthentication", SdkName = "allowAuthentication")]
        public bool AllowAuthentication
        {
            get { return _allowAuthentication.Value; }
            set { _allowAuthentication.Value = value; }
        }

        [ModelProperty("MaxAge", SdkName = "maxAge", Optional = true)]
        public ConstantIdentifier MaxAgeId
        {
            get { return _maxAgeId.Value; }
            set { _maxAgeId.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The label tells each usage apart by the property that references the constant.
            addUsage(this, AllowedOriginsId, "Allowed origins");
            addUsage(this, MaxAgeId, "Max age");
        }

        public override string GetHelpPageName()
        {
            return "cors-settings";
        }
    }
}
