/*
 * Describes an extra column by a header and a value type, created only through implicit
 * conversions from a string, a LocalizableString or a (header, type) pair; null or empty header
 * text gives the default value instead.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common {
    public readonly record struct AdditionalColumn {
        public readonly LocalizableString header;
        public readonly Type type;

        private AdditionalColumn(LocalizableString header, Type type = null) {
            this.header = header;
            // A null type falls back to string, so only the default value has a null type.
            this.type = type ?? typeof (string);
        }

        public static implicit operator AdditionalColumn(string text) {
            if (string.IsNullOrEmpty(text))
                return default(AdditionalColumn);

            return new AdditionalColumn(text);
        }

        public static implicit operator AdditionalColumn(LocalizableString text) {
            if (string.IsNullOrEmpty(text))
                return default(AdditionalColumn);

            return new AdditionalColumn((text));
        }

        public static implicit operator AdditionalColumn((LocalizableString, Type) value) {
            // A pair with an empty header becomes the default column, while ("Size", null) gets
            // string as its type.
            if (value.Equals(default((LocalizableString, Type))) || string.IsNullOrEmpty(value.Item1))
                return default(AdditionalColumn);

            return new AdditionalColumn(value.Item1, value.Item2);
        }
    }
}
