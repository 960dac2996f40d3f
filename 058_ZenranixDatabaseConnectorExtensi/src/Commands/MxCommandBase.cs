/*
 * Base for the extension's commands: each holds the incoming database configuration, gets its own
 * fresh result object, and fills that result when Execute runs.
 */
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    public abstract class MxCommandBase : IMxCommand
    {
        public DatabaseConfigurationDto DatabaseConfigurationDTO { get; set; }
        public ResultDto ResultDTO { get; protected set; } = new ResultDto();

        protected MxCommandBase(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            DatabaseConfigurationDTO = aDatabaseConfigurationDTO;
        }

        public abstract void Execute();
    }
}
