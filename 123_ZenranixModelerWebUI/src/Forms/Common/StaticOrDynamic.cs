/*
 * Holds a property that is either a literal value or an attribute path, keeping the flag, the
 * value and the path each in an UndoAware owned by this object. Setting IsDynamic clears the side
 * that was not chosen: turning dynamic calls the subclass's ClearValue, and turning static sets
 * AttributePath to null. The path is exposed through IHaveAttributePath and is resolved from the
 * container's context entity. Usages and validation problems are reported under the label
 * "PropertyName attribute". ToString shows either the literal or the path description in brackets.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public abstract class StaticOrDynamic<TValue> : DocumentObject<IAttributePathContextProvider>, IHaveAttributePath
    {
        /// <summary>
        /// Reads and writes of all three fields go through UndoAware.Value, with this object passed
        /// as the owner.
        /// </summary>
        readonly UndoAware<bool> _isDynamic;
        readonly UndoAware<TValue> _value;
        readonly UndoAware<AttributePath> _attributePath;

        protected StaticOrDynamic(IAttributePathContextProvider container)
            : base(container)
        {
            // A new instance starts static, with default(TValue) and no path.
            _isDynamic = new UndoAware<bool>(this, false);
            _value = new UndoAware<TValue>(this, default(TValue));
            _attributePath = new UndoAware<AttributePath>(this, null);
        }

        /// <summary>
        /// This property has no ModelProperty attribute, so it is not persisted. It is the label
        /// prefix for usages and problems and the IHaveAttributePath description. If it is null,
        /// the labels read " attribute".
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// This is the persisted flag. Writing it directly skips the clearing that IsDynamic
        /// performs.
        /// </summary>
        [ModelProperty("IsDynamic", RetentionType.Short)]
        protected bool DbIsDynamic
        {
            get { return _isDynamic.Value; }
            set { _isDynamic.Value = value; }
        }

        public bool IsDynamic
        {
            get { return DbIsDynamic; }
            set
            {
                // The flag is written first and the other side is cleared afterwards, even if the
                // flag did not change. For example, assigning true calls ClearValue, and assigning
                // false nulls AttributePath.
                DbIsDynamic = value;
                if (DbIsDynamic)
                {
                    ClearValue();
                }
                else
                {
                    AttributePath = null;
                }
            }
        }

        [ModelProperty("Value", RetentionType.Short)]
        public TValue Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }

        [ModelProperty("Attribute", RetentionType.Short)]
        public AttributePath AttributePath
        {
            get { return _attributePath.Value; }
            set { _attributePath.Value = value; }
        }

        string IHaveAttributePath.AttributePathDescription
        {
            get { return PropertyName; }
        }

        IEntity IHaveAttributePath.GetSourceEntity()
        {
            return Container.ContextEntity;
        }

        /// <summary>
        /// A dynamic value's path starts at the container's context entity (GetSourceEntity).
        /// </summary>
        bool IHaveAttributePath.UsesContextEntity => IsDynamic && AttributePath != null;

        /// <summary>
        /// The current path is passed as it is, so it is null for a static instance, whose path
        /// IsDynamic has cleared.
        /// </summary>
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, AttributePath, PropertyName + " attribute");
        }

        /// <summary>
        /// Two independent checks run here. A dynamic instance without a path gets a "not set"
        /// error. Any non-null path is checked against the container's AttributePathConfig,
        /// starting from its ContextEntity.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (IsDynamic && AttributePath == null)
            {
                problems.LegacyAddError("{0} attribute is not set.", PropertyName).AtProperty(this, PropertyName + " attribute");
            }
            if (AttributePath != null)
            {
                Result attributeCheckResult = AttributePathConfigUtil.CheckAttribute(Container.AttributePathConfig, this, AttributePath, Container.ContextEntity);
                if (attributeCheckResult.Failed)
                {
                    problems.AddErrorIfFailed(attributeCheckResult).AtProperty(this, PropertyName + " attribute");
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "reviewed suppression; REASON = This is False positive.")]
        public override string ToString()
        {
            if (!IsDynamic)
            {
                // Concatenating with "" turns a null Value into an empty string. For example, a
                // Value of 5 gives "5" and null gives "".
                return "" + Value;
            }
            else
            {
                // A dynamic instance with no path yet shows "[...]".
                return "["
                    + (AttributePath == null ? "..." : AttributePath.GetDescription())
                    + "]";
            }
        }

        /// <summary>
        /// The IsDynamic setter calls this when switching to dynamic, so each subclass decides what
        /// a cleared literal is.
        /// </summary>
        protected abstract void ClearValue();
    }
}
