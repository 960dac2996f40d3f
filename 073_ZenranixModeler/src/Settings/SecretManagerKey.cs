namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// Represents a unique identifier for a secret in the secret manager.
    /// </summary>
    public record SecretManagerKey(string Category, string Identifier)
    {
        /// <summary>
        /// Returns the string representation of this key.
        /// </summary>
        public override string ToString()
        {
            // Equality compares both members, not this text; ("a.b","c") and ("a","b.c") both
            // print "a.b.c".
            return $"{Category}.{Identifier}";
        }
    }
}
