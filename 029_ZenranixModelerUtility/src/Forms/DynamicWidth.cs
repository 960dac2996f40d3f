/*
 * Supplies the horizontal offset that PropertySpec uses when it positions its label or edit
 * control, computed when the layout is built rather than when the spec is declared. AbsoluteWidth
 * returns a fixed pixel count. ControlMarginWidth reads ControlMargin from the properties control
 * it is given. Both types compare by value, so PropertySpec.IsEquivalentTo can compare Indent with
 * Equals.
 */
namespace Zenranix.Modeler.Utility.Forms
{
    using System;
    using Zenranix.Modeler.Utility;

    abstract class DynamicWidth
    {
        /// <summary>
        /// Called during layout with the properties control that hosts the element. An
        /// implementation may ignore that control.
        /// </summary>
        public abstract int GetWidth(IPropertiesControl propertiesControl);
        
    }

    class AbsoluteWidth : DynamicWidth
    {
        private readonly int indent;

        public AbsoluteWidth(int indent)
        {
            // A negative offset is rejected, so the smallest indent is 0.
            Validate.Argument(indent >= 0, "indent should be zero or greater");
            this.indent = indent;
        }

        public override int GetWidth(IPropertiesControl propertiesControl)
        {
            return this.indent;
        }

        public bool Equals(AbsoluteWidth other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.indent == this.indent;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime type must match exactly, so an instance of a derived type never equals
            // an AbsoluteWidth.
            if (obj.GetType() != typeof(AbsoluteWidth))
            {
                return false;
            }

            return this.Equals((AbsoluteWidth)obj);
        }

        public override int GetHashCode()
        {
            // The indent itself serves as the hash, so equal instances hash alike.
            return this.indent;
        }
    }

    class ControlMarginWidth : DynamicWidth
    {
        public override int GetWidth(IPropertiesControl propertiesControl)
        {
            return propertiesControl.ControlMargin;
        }

        /// <summary>
        /// The type has no state, so any non-null instance counts as equal to any other.
        /// </summary>
        public bool Equals(ControlMarginWidth other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(ControlMarginWidth))
            {
                return false;
            }

            return this.Equals((ControlMarginWidth)obj);
        }

        public override int GetHashCode()
        {
            // The hash is a constant, which matches Equals treating every instance as equal.
            return 0;
        }
    }
}
