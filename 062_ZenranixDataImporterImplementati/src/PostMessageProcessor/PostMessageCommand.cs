using System;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Zenranix.DataImporter.Implementations.PostMessageProcessor
{
    /// <summary>
    /// A command sent by the web page: its code and its message text. The executor is the class
    /// named by the code's CommandExecutorClass attribute, built with the message text.
    /// </summary>
    internal class PostMessageCommand
    {
        [JsonPropertyName("code")]
        public CommandCode Code { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }

        [JsonIgnore]
        public ICommandExecutor Executor
        {
            get
            {
                var codeField = typeof(CommandCode).GetField(Code.ToString());
                var executorType = codeField?.GetCustomAttribute<CommandExecutorClassAttribute>()?.Type;
                if (executorType == null)
                {
                    return null;
                }

                return (ICommandExecutor)Activator.CreateInstance(executorType, new object[] { Message });
            }
        }
    }
}
