/*
 * Shows a Studio Pro message box that the web page requests and returns the outcome as a
 * serialized response. Execute treats its stored JSON string as the request. Blank text, or text
 * that JsonUtils cannot turn into a MessageServiceDto, raises MxException, which Execute's own
 * catch turns into a failed response. A valid DTO goes to GetMessageServiceResponse, which picks
 * the kind of box from MessageType. For a question, that method passes back the chosen answer in
 * Title.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.UI.StudioProUiServices;
using Zenranix.DataImporter.Implementations.Utils;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    public class MessageServiceComponent : ICommandExecutor
    {
private readonly string jsonString;

        /// <summary>
        /// An instance created this way keeps jsonString null, so its Execute comes back with a
        /// failed response.
        /// </summary>
        public MessageServiceComponent()
        {
        }
        public MessageServiceComponent(string jsonString)
        {
            this.jsonString = jsonString;
        }

        /// <summary>
        /// The args are not read; all input comes from the JSON string given to the constructor.
        /// </summary>
        public string Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();

            try
            {
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_029);
                }

                MessageServiceDto? messageServiceDTO = JsonUtils.GetMessageServiceDTO(jsonString);

                // If the message is null, throw an exception
                if (messageServiceDTO == null)
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_029);
                }

                if (messageServiceDTO == null)
                {
                    throw new Exception(MxExceptionConstants.EX_MESSAGE_029);
                }

                // GetMessageServiceResponse catches its own errors, so the response serialized
                // here already carries any failure from showing the box.
                return JsonUtils.GetJson(GetMessageServiceResponse(messageServiceDTO));
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
            }
            return JsonUtils.GetJson(response);
        }

        /// <summary>
        /// IsSuccess starts as true and is cleared only by an unrecognized type or an exception.
        /// </summary>
        public static PostMessageCommandResponse GetMessageServiceResponse(MessageServiceDto messageServiceDTO)
        {
            var response = new PostMessageCommandResponse();

            response.IsSuccess = true;

            try
            {
                // Switch statement to handle different message types
                switch (messageServiceDTO.MessageType ?? throw new Exception(MxExceptionConstants.EX_MESSAGE_030))
                {
                    case "Information":
                        MessageBoxService.ShowInformation(messageServiceDTO.Message, messageServiceDTO.Details, messageServiceDTO.LinkText, messageServiceDTO.LinkUri);
                        break;
                    case "Warning":
                        MessageBoxService.ShowWarning(messageServiceDTO.Message, messageServiceDTO.Details, messageServiceDTO.LinkText, messageServiceDTO.LinkUri);
                        break;
                    case "Error":
                        MessageBoxService.ShowError(messageServiceDTO.Message, messageServiceDTO.Details, messageServiceDTO.LinkText, messageServiceDTO.LinkUri);
                        break;
                    case "Question":
                        // Buttons and DefaultButton are passed only for questions; the other kinds
                        // of box get link text and a link target instead.
                        string result = MessageBoxService.ShowQuestion(messageServiceDTO.Message, messageServiceDTO.Details, messageServiceDTO.Buttons, messageServiceDTO.DefaultButton);
                        // The answer from the box travels back in Title, not in Data.
                        response.Title = result;
                        break;
                    // An unrecognized type shows nothing and reports failure without a message.
                    default:
                        response.IsSuccess = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
            }

            return response;
        }
    }
}
