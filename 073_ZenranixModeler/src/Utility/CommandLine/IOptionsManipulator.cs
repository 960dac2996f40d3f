/*
 * Declares two interfaces with the same members for enabling, disabling and querying command-line
 * options; IOptionsManipulator also lists the available option definitions. An option is enabled
 * through its definition instance, with an optional string value that defaults to empty, while
 * IsOptionSpecified checks for it by type.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.CommandLine
{
    public interface IOptionsManipulator
    {
        IList<IOptionDefinition> GetAvailableOptions();

        void EnableOption<TOption>(TOption option, string value= "") where TOption : class, IOptionDefinition;

        void DisableOption<TOption>(TOption option) where TOption : class, IOptionDefinition;

        bool IsOptionSpecified(System.Type optionType);

        string GetOptionValue(IOptionDefinition item);
    }

    public interface IWriteableOptions
    {
        void EnableOption<TOption>(TOption option, string value = "") where TOption : class, IOptionDefinition;

        void DisableOption<TOption>(TOption option) where TOption : class, IOptionDefinition;

        bool IsOptionSpecified(System.Type optionType);

        string GetOptionValue(IOptionDefinition item);
    }
}
