/*
 * Placeholder command that does no work: it echoes the action type of the incoming configuration
 * and always reports success.
 */
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    internal class MxDummyCommand : MxCommandBase
    {
        public MxDummyCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = aDatabaseConfigurationDTO.ActionType;
        }

        public override void Execute()
        {
            ResultDTO.IsSuccess = true;
        }
    }
}
