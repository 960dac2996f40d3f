/*
 * Settings part that holds the project's mutable list of certificates.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Settings
{
    public interface ICertificateSettings : IProjectSettingsPart
    {
        IList<ICertificate> Certificates { get; }
    }
}
