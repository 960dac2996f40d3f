// Stub of Karambolo.PO (not served): a catalogue of translations keyed by id, plural id and context.
using System;
using System.Collections.Generic;

namespace Karambolo.PO
{
    public readonly struct POKey : IEquatable<POKey>
    {
        public POKey(string id, string pluralId = null, string contextId = null)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            PluralId = pluralId;
            ContextId = contextId;
        }

        public string Id { get; }

        public string PluralId { get; }

        public string ContextId { get; }

        // The plural id does not take part in lookups: an entry is found by its id and context.
        public bool Equals(POKey other) => Id == other.Id && ContextId == other.ContextId;

        public override bool Equals(object obj) => obj is POKey other && Equals(other);

        public override int GetHashCode() => (Id.GetHashCode() * 397) ^ (ContextId?.GetHashCode() ?? 0);
    }

    public class POCatalog
    {
        private readonly Dictionary<POKey, IList<string>> entries = new Dictionary<POKey, IList<string>>();

        public int PluralFormCount { get; private set; } = 2;

        public int Count => entries.Count;

        public void Add(POKey key, IList<string> translations)
        {
            entries[key] = translations;
        }

        /// <summary>The singular translation, or null when the key is absent or untranslated.</summary>
        public string GetTranslation(POKey key)
        {
            return GetTranslation(key, 1);
        }

        /// <summary>The translation of the plural form the count takes, or null when absent.</summary>
        public string GetTranslation(POKey key, int count)
        {
            if (!entries.TryGetValue(key, out var translations) || translations.Count == 0)
                return null;
            var form = PluralFormCount == 1 || count == 1 ? 0 : 1;
            var text = form < translations.Count ? translations[form] : translations[translations.Count - 1];
            return string.IsNullOrEmpty(text) ? null : text;
        }

        internal void ReadHeader(string header)
        {
            foreach (var line in header.Split('\n'))
            {
                var trimmed = line.Trim();
                if (!trimmed.StartsWith("Plural-Forms:", StringComparison.OrdinalIgnoreCase)) continue;
                var index = trimmed.IndexOf("nplurals=", StringComparison.OrdinalIgnoreCase);
                if (index < 0) continue;
                var digits = trimmed.Substring(index + "nplurals=".Length).TrimStart();
                var end = 0;
                while (end < digits.Length && char.IsDigit(digits[end])) end++;
                if (end > 0) PluralFormCount = int.Parse(digits.Substring(0, end));
            }
        }
    }
}
