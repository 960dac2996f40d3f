/*
 * Password hashing choices. The labels recommend BCrypt and mark SHA256 and MD5 as not
 * recommended.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    public enum HashAlgorithmType
    {
        [Description("BCrypt (recommended)")]
        BCrypt,
        [Description("SSHA256")]
        SSHA256,
        [Description("SHA256 (not recommended)")]
        SHA256,
        [Description("MD5 (not recommended)")]
        MD5,
    }
}
