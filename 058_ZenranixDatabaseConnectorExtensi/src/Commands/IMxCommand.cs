/*
 * Single-method contract: a command performs its whole work in Execute.
 */
namespace Zenranix.DatabaseConnector.Extension.Commands;

public interface IMxCommand
{
    void Execute();
}
