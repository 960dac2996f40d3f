/*
 * Turns a database configuration and an action result into a named analytics event with string
 * attributes, and sends every event through AnalyticsService tagged with the current session ID as
 * correlation_id. The two-argument overload picks the event name and attributes from the result's
 * ActionType. Several action types leave both the name and the attributes empty but still reach
 * the send. Any type not listed in the switch throws NotSupportedException with a message joining
 * "E008" and the type name.
 */
using System;
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;
using static Zenranix.DatabaseConnector.Services.StudioProServices;

namespace Zenranix.DatabaseConnector.Extension.Analytics;

internal static class MxMetrics
{
    public static void SendEvent(string aEventName, Dictionary<string, string> aEventData)
    {
        // This adds to the caller's dictionary, so a map that already holds correlation_id makes
        // Dictionary.Add throw ArgumentException.
        aEventData.Add("correlation_id", ExtensionState.GetInstance.SessionID);
        AnalyticsService.SendEvent(aEventName, aEventData);
    }

    public static void SendEvent(DatabaseConfigurationDto aDatabaseConfigurationDTO, ResultDto aResultDTO)
    {
        var attributes = new Dictionary<string, string>();
        var eventName = string.Empty;
        switch (aResultDTO.ActionType)
        {
            case ActionTypes.TEST_CONNECTION:
            case ActionTypes.EXECUTE:
            case ActionTypes.GET_SCHEMA:
            case ActionTypes.PREVIEW:

                // Test connection, execute, schema and preview actions all share this one event
                // name and differ only in the attribute values.
                eventName = "dnl_connectors_db_connect";
                attributes.Add("type", aDatabaseConfigurationDTO.DatabaseType.ToString());
                attributes.Add("connection_type", aDatabaseConfigurationDTO.CurrentSelection);
                attributes.Add("result", aResultDTO.IsSuccess ? "Success" : "Fail");
                attributes.Add("reason", aResultDTO.Title);
                // Only the property names are sent, joined with a comma and a space: keys Host and
                // Port give "Host, Port". The unrecognised list in the next statement is joined
                // with a bare comma.
                attributes.Add("connection_string_properties",
                    string.Join(", ", aDatabaseConfigurationDTO.ConnectionStringProperties.Keys));
                attributes.Add("unrecognised_connection_string_properties",
                    string.Join(",", aDatabaseConfigurationDTO.UnrecognisedConnectionStringProperties));

                break;
            case ActionTypes.SEARCH_DATABASE:
                eventName = "DBC_SEARCH_DATABASE";
                break;
            case ActionTypes.SELECT_METADATA:
                eventName = "DBC_OPEN_TABLES";
                break;
            case ActionTypes.EXECUTE_QUERY:
                eventName = "DBC_EXECUTE_QUERY_CLICKED";
                attributes.Add("result", aResultDTO.IsSuccess ? "Success" : "Fail");
                attributes.Add("reason", aResultDTO.Title);
                attributes.Add("duration", aResultDTO.Duration.ToString());
                break;
            case ActionTypes.USE_RESPONSE:
                eventName = "DBC_USE_RESPONSE_CLICKED";
                break;
            case ActionTypes.ENTITY_ADDED:
            case ActionTypes.CREATE_ENTITY:
            case ActionTypes.CREATE_ENTITY_MAPPING:
                eventName = "ENTITY_ADDED";
                attributes.Add("source", "DBC");
                // Only the first entity mapping is read, so an empty EntityMappingDtoList throws
                // here; type carries IsPersistable as "True" or "False".
                attributes.Add("type", aDatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList[0].IsPersistable.ToString());
                attributes.Add("attribute_count", aDatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList[0].ColumnMetadata.Count.ToString());
                attributes.Add("error_types", aResultDTO.Title);
                break;
            case ActionTypes.SAVE_QUERY:
            case ActionTypes.SaveQuery:
            case ActionTypes.SAVE_CONNECTION:
            case ActionTypes.Save:
            case ActionTypes.DELETE_QUERY:
            case ActionTypes.RENAME_QUERY:
            case ActionTypes.SELECT_QUERY:
            case ActionTypes.SELECT_CONNECTION:
            case ActionTypes.SAVE_CONSTANT:
            case ActionTypes.ADD_PARAMETER:
            case ActionTypes.UPDATE_PARAMETER:
            case ActionTypes.DELETE_PARAMETER:
            case ActionTypes.SAVE_MAPPING:
            case ActionTypes.UPDATE_MAPPING:
            case ActionTypes.CLOSE_EDITOR:
                // These action types add no attributes and keep the empty event name, which is
                // still passed to SendEvent below.
                break;
            default:
                throw new NotSupportedException(MessageUtils.JoinWithComma("E008", aResultDTO.ActionType.ToString()));
        }

        SendEvent(eventName, attributes);
    }
}
