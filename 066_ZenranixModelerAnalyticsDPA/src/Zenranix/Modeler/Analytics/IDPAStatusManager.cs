/*
 * Reports whether analytics sending is enabled and holds the opt-out override flag.
 */
namespace Zenranix.Modeler.Analytics
{
    public interface IDPAStatusManager
    {
        bool IsDpaEnabled { get; }

        bool OverrideDpaOptOut { get; set; }
    }
}
