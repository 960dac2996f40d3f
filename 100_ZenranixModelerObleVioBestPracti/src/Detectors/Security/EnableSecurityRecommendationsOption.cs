/*
 * Declares a hidden command-line flag, enable-security-recommendations, that takes no value; the
 * Service attribute marks the class for service registration.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security;

[Modeler.Utility.Service]
public class EnableSecurityRecommendationsOption : IOptionDefinition
{
    public string Name => "enable-security-recommendations";
    public string Description => "Enable security recommendations";
    public bool TakesValue => false;
    public bool IsHidden => true;
}
