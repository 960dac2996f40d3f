namespace Zenranix.Modeler.Microflows.MicroflowBaseConverter;

/// <summary>
/// The converter from a microflow to a nanoflow (the MXP006 fix creates the nanoflow and moves the
/// microflow's objects into it). Written here, in the namespace of the other converters (098), as
/// the Best Practice Bot's fixer is its user.
/// </summary>
public interface IMicroflowToNanoflowConverter : IMicroflowBaseConverter<Microflow, Nanoflow>
{
}
