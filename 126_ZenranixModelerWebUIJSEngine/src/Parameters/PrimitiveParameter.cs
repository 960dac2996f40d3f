/*
 * Wraps a ready JavaScript primitive as a parameter that returns the same value for any engine. It
 * compares equal to another wrapper of an equal value.
 */
using System;
using Jint;
using Jint.Native;

namespace Zenranix.Modeler.WebUI.JSEngine.Parameters
{
    public class PrimitiveParameter : JsParameter
    {
        /// <summary>
        /// Shared instances for JavaScript null and undefined, because the constructor is private.
        /// </summary>
        public static readonly PrimitiveParameter Null = new PrimitiveParameter(JsValue.Null);
        public static readonly PrimitiveParameter Undefined = new PrimitiveParameter(JsValue.Undefined);
        private readonly JsValue value;

        private PrimitiveParameter(JsValue value)
        {
            // A null JsValue is rejected, so Equals and GetHashCode can always use value.
            this.value = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The engine is ignored, and the stored value is returned unchanged on every call.
        /// </summary>
        public override JsValue Convert(Engine engine)
        {
            return value;
        }

        private bool Equals(PrimitiveParameter other)
        {
            return value.Equals(other.value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) {return false;}
            if (ReferenceEquals(this, obj)) {return true;}
            if (obj.GetType() != GetType()) {return false;}
            return Equals((PrimitiveParameter) obj);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return $"{value}";
        }

        /// <summary>
        /// The factories rely on Jint's implicit conversions from string, bool, long and double to
        /// JsValue.
        /// </summary>
        public static PrimitiveParameter String(string value)
        {
            return new PrimitiveParameter(value);
        }

        public static PrimitiveParameter Boolean(bool value)
        {
            return new PrimitiveParameter(value);
        }

        public static PrimitiveParameter Long(long value)
        {
            return new PrimitiveParameter(value);
        }

        public static PrimitiveParameter Double(double value)
        {
            return new PrimitiveParameter(value);
        }
    }
}
