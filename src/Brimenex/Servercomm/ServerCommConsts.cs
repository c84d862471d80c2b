/*
 * Holds the string vocabulary shared with the server: JSON keys read from responses, status names,
 * command names, relative URIs, HTTP header names and values, and POST and GET parameter keys. Two
 * pairs of switch methods translate between enum values and their wire strings, one for
 * ServerResponseStatus and one for MetricModifyAction. BasicResponseParser uses GetStatus on the
 * "status" field. All matching is exact and case-sensitive, and unknown inputs fall to an INVALID_
 * enum or an empty string rather than throwing.
 */
using Brimenex;
using Brimenex.GameMetrics;

namespace Brimenex.Servercomm
{
    /// <summary>
    /// Only constants and static methods, so nothing here needs an instance.
    /// </summary>
    public class ServerCommConsts
    {
        #region Server Response & Commands
        // Server Response
        public const string kServerResponse_ParamStatus                         = "status";
        /// <summary>
        /// Top-level keys of a server response object; "status" is the one BasicResponseParser
        /// reads, and the rest name other sections a response may carry.
        /// </summary>
        public const string kServerResponse_ParamUserToken                      = "user_token";
        public const string kServerResponse_ParamResources                      = "resources";
        public const string kServerResponse_ParamGameState                      = "game_state";
        public const string kServerResponse_ParamDiffGameState                 = "diff_state";
        public const string kServerResponse_ParamRuntimeEnv                     = "runtime_environment";
        public const string kServerResponse_ParamTransactionID                  = "transaction_id";
        public const string kServerResponse_ParamMetrics                        = "metrics";
        /// <summary>
        /// The rankings payload sits under the generic key "data".
        /// </summary>
        public const string kServerResponse_ParamLeaderboardsRankings           = "data";

        // Resource Response
        public const string kServerResponse_ResourcesName                       = "name";
        /// <summary>
        /// These keys of one resource entry match the keys GameResource.GetSerializationData writes
        /// as literals, so a serialized resource uses the same field names as a response. Changing
        /// a value here does not change those literals.
        /// </summary>
        public const string kServerResponse_ResourcesVersion                    = "version";
        public const string kServerResponse_ResourcesMeta                       = "metadata";
        public const string kServerResponse_ResourcesContext                    = "context";
        public const string kServerResponse_ResourcesTraits                     = "traits";
        /// <summary>
        /// The three date keys correspond to the Unix timestamps GameResource writes.
        /// </summary>
        public const string kServerResponse_ResourcesDateAvailable              = "available";
        public const string kServerResponse_ResourcesDateCreated                = "created";
        public const string kServerResponse_ResourcesDateModified               = "modified";

        // Game State Response
        public const string kServerResponse_GameStateState                      = "state";
        /// <summary>
        /// "count" is also the literal ResourceSnip serializes its count under through its private
        /// CountKey.
        /// </summary>
        public const string kServerResponse_GameStateResourceCount              = "count";
        public const string kServerResponse_GameStateResourceUserData           = "user_data";
        /// <summary>
        /// Same text as kServerResponse_ResourcesDateModified and kServerResponse_ResourcesVersion,
        /// but these are distinct constants, so editing one set leaves the other as it is.
        /// </summary>
        public const string kServerResponse_GameStateModified                   = "modified";
        public const string kServerResponse_GameStateVersion                    = "version";

        // Diff State Response
        public const string kServerResponse_DiffStateCustomParams               = "__messages__";

        // Leaderboards/Rankings Response
        public const string kServerResponse_RankingsLeaderboard                 = "leaderboard";
        public const string kServerResponse_RankingsScore                       = "score";
        public const string kServerResponse_RankingsRank                        = "rank";
        public const string kServerResponse_RankingsTotal                       = "total";

        // Server Response Statuses
        public const string kServerResponse_StatusOK                            = "OK";
        /// <summary>
        /// Wire names of ServerResponseStatus values; GetStatusName and GetStatus map between them,
        /// so changing a literal here changes both directions.
        /// </summary>
        public const string kServerResponse_StatusFAIL                          = "FAIL";
        public const string kServerResponse_StatusInvalidRequest                = "INVALID_REQUEST";
        public const string kServerResponse_StatusServerError                   = "SERVER_ERROR";
        public const string kServerResponse_StatusInvalidGameID                 = "INVALID_GAME_ID";
        public const string kServerResponse_StatusInvalidUserID                 = "INVALID_USER_ID";
        public const string kServerResponse_StatusInvalidDeviceID               = "INVALID_DEVICE_ID";
        public const string kServerResponse_StatusNotResolved                   = "NOT_RESOLVED";
        public const string kServerResponse_StatusGoOffline                     = "GO_OFFLINE";
        public const string kServerResponse_StatusNoConnection                  = "NO_CONNECTION";

        /// <summary>
        /// Maps the enum to its wire string; any status without a case, such as INVALID_STATUS,
        /// yields string.Empty.
        /// </summary>
        public static string GetStatusName(ServerResponseStatus _status){
            switch(_status){
            case ServerResponseStatus.FAIL:                  return kServerResponse_StatusFAIL;
            case ServerResponseStatus.OK:                    return kServerResponse_StatusOK;
            case ServerResponseStatus.INVALID_REQUEST:       return kServerResponse_StatusInvalidRequest;
            case ServerResponseStatus.INVALID_GAME_ID:       return kServerResponse_StatusInvalidGameID;
            case ServerResponseStatus.INVALID_USER_ID:       return kServerResponse_StatusInvalidUserID;
            case ServerResponseStatus.INVALID_DEVICE_ID:     return kServerResponse_StatusInvalidDeviceID;
            case ServerResponseStatus.SERVER_ERROR:          return kServerResponse_StatusServerError;
            case ServerResponseStatus.NOT_RESOLVED:          return kServerResponse_StatusNotResolved;
            case ServerResponseStatus.GO_OFFLINE:            return kServerResponse_StatusGoOffline;
            case ServerResponseStatus.NO_CONNECTION:         return kServerResponse_StatusNoConnection;
            default:                                            return string.Empty;
            }
        }

        /// <summary>
        /// Maps the wire string to the enum with exact, case-sensitive matching: "OK" gives OK,
        /// while "ok", an unknown name or null all fall to default and give INVALID_STATUS. This is
        /// how BasicResponseParser reports a missing or non-string status.
        /// </summary>
        public static ServerResponseStatus GetStatus(string _statusName){
            switch(_statusName){
            case kServerResponse_StatusFAIL:                return ServerResponseStatus.FAIL;
            case kServerResponse_StatusOK:                  return ServerResponseStatus.OK;
            case kServerResponse_StatusInvalidRequest:      return ServerResponseStatus.INVALID_REQUEST;
            case kServerResponse_StatusInvalidGameID:       return ServerResponseStatus.INVALID_GAME_ID;
            case kServerResponse_StatusInvalidUserID:       return ServerResponseStatus.INVALID_USER_ID;
            case kServerResponse_StatusInvalidDeviceID:     return ServerResponseStatus.INVALID_DEVICE_ID;
            case kServerResponse_StatusServerError:         return ServerResponseStatus.SERVER_ERROR;
            case kServerResponse_StatusNotResolved:         return ServerResponseStatus.NOT_RESOLVED;
            case kServerResponse_StatusGoOffline:           return ServerResponseStatus.GO_OFFLINE;
            case kServerResponse_StatusNoConnection:        return ServerResponseStatus.NO_CONNECTION;
            default:                                        return ServerResponseStatus.INVALID_STATUS;
            }   
        }

        // Commands
        public const string kServerCommCommand_RegisterDevice                   = "register_device";
        /// <summary>
        /// Command names, one distinct string per server operation.
        /// </summary>
        public const string kServerCommCommand_Login                            = "login";
        public const string kServerCommCommand_UploadFile                       = "upload_file";

        public const string kServerCommCommand_RequestUserTokenSwitch           = "request_user_token_switch";

        public const string kServerCommCommand_SendAuthenticationMethod         = "send_auth_method";
        public const string kServerCommCommand_IdentifyByIAP                    = "id_by_iap";
        public const string kServerCommCommand_SendAnalytics                    = "send_analytics";
        public const string kServerCommCommand_SendActivity                     = "send_activity";

        public const string kServerCommCommand_GetGameState                     = "get_game_state";
        public const string kServerCommCommand_GetResourceList                  = "get_resource_list";
        public const string kServerCommCommand_GetLeaderboardRankings           = "get_leaderboard_rankings";

        public const string kServerCommCommand_ExecuteTransaction               = "execute_transaction";
        public const string kServerCommCommand_ModifyResourceState              = "modify_res_state";

        public const string kServerCommCommand_GetUserMetrics                   = "get_user_metrics";
        public const string kServerCommCommand_UpdateUserMetric                 = "update_user_metric";
        public const string kServerCommCommand_UpdateUserMetricsBatch           = "update_user_metrics_batch";

        public const string kServerCommCommand_RetrieveDeviceID                 = "retrieve_device_id";

        // Server Command Parameters
        public const string kServerCommCommandParam_newToken                    = "new_user_token";

        /// <summary>
        /// Parameter keys for sending an authentication method: the method name, an id and
        /// metadata.
        /// </summary>
        public const string kServerCommCommandParam_authMethod                  = "auth_method";
        public const string kServerCommCommandParam_authUUID                    = "auth_uuid";
        public const string kServerCommCommandParam_authMeta                    = "auth_metadata";
        /// <summary>
        /// Values for the auth_method parameter, one per sign-in provider.
        /// </summary>
        public const string kServerCommCommandParam_authMethod_Cloud            = "cloud";
        public const string kServerCommCommandParam_authMethod_Facebook         = "facebook";
        public const string kServerCommCommandParam_authMethod_GameCenter       = "game_center";
        public const string kServerCommCommandParam_authMethod_GoogleSignIn     = "google";

        /// <summary>
        /// Named as an XML root node; kXMLHeader holds the XML declaration text.
        /// </summary>
        public const string kXMLNodeRootAuth                                    = "auth";
        #endregion

        #region Server URIs
        /// <summary>
        /// Paths relative to the server location. UnconfiguredHttpRequestFactory.NewRequest appends
        /// them as they are, so none starts with a slash and most end with one.
        /// </summary>
        public const string kURI_Register                                       = "register/";
        public const string kURI_Login                                          = "login/";
        public const string kURI_UploadFile                                     = "upload_file/";

        public const string kURI_RequestTokenSwitch                             = "auth/switch/";
        public const string kURI_Authentication                                 = "auth/submit/";
        public const string kURI_IdentifyByIAP                                  = "register/identify/";

        public const string kURI_UserActivity                                   = "analytics/activity/";
        public const string kURI_Analytics                                      = "analytics/";

        public const string kURI_GetGameState                                   = "game/user_state/";
        public const string kURI_GetResourceList                                = "game/resources/";
        public const string kURI_ModifyResourceState                            = "game/resources/modify_state/";

        public const string kURI_ExecuteTransaction                             = "game/transaction/execute/";

        public const string kURI_GetUserMetrics                                 = "game/gamification/user_metrics/";
        public const string kURI_UpdateUserMetric                               = "game/gamification/update_metric/";
        public const string kURI_UpdateUserMetricBatch                          = "game/gamification/update_metric/batch/";

        /// <summary>
        /// Ends without a slash, and concatenation keeps it exactly as written.
        /// </summary>
        public const string kURI_GetLeaderboardRankings                         = "leaderboards/rankings";
        /// <summary>
        /// With string.Format, the name "weekly" yields "leaderboards/weekly/ranking".
        /// </summary>
        public const string kURI_GetLeaderboardNewScoreRanking_format           = "leaderboards/{0}/ranking"; // to find ranking of new score, leaderboards/@LEADERBOARD_NAME@/ranking

        public const string kURI_RetrieveDevice                                 = "device/retrieve/";
        #endregion

        #region HTTP Headers
        /// <summary>
        /// HTTP header field names are case-insensitive under the HTTP standard, so the server need
        /// not match these spellings' casing.
        /// </summary>
        public const string kHeader_ContentType                                 = "Content-Type";
        public const string kHeader_ContentLength                               = "Content-Length";
        public const string kHeader_GameUUID                                    = "X-game-uuid";
        public const string kHeader_UserToken                                   = "X-user-token";
        public const string kHeader_DeviceUDID                                  = "X-device-udid";

        /// <summary>
        /// Content-Type values: the form type for URL-encoded POST bodies and octet-stream for raw
        /// bytes.
        /// </summary>
        public const string kHeader_ContentType_WWWForm                         = "application/x-www-form-urlencoded";
        /// <summary>
        /// Holds only the charset parameter, not a complete Content-Type value.
        /// </summary>
        public const string kHeader_Charset_UTF8                                = "charset=utf-8";
        public const string kHeader_ContentType_Octet                           = "application/octet-stream";
        #endregion

        #region XML Schema
        /// <summary>
        /// Uses single quotes, which the XML standard allows in the declaration.
        /// </summary>
        public const string kXMLHeader                                          = "<?xml version='1.0'?>";
        #endregion

        #region HTTP POST Keys and Values
        /// <summary>
        /// Form field names for POST bodies, grouped by the request they belong to.
        /// </summary>
        public const string kPostKey_RegisterXMLMeta                            = "xml_metadata";
        public const string kPostKey_RegisterAppVersion                         = "app_version";

        public const string kPostKey_SwitchNewToken                             = "to";

        /// <summary>
        /// Its value is one of the two fetch values below, "runtime" or "game_state".
        /// </summary>
        public const string kPostKey_GameStateFetchOnly                         = "fetch_only";

        // Fetch Only Values
        public const string kPostValue_GameStateFetch_Runtime                   = "runtime";
        public const string kPostValue_GameStateFetch_State                     = "game_state";

        /// <summary>
        /// kPostKey_TransactionID has the same text as kServerResponse_ParamTransactionID, so the
        /// request field and the response field share a name.
        /// </summary>
        public const string kPostKey_TransactionRule                            = "rule";
        public const string kPostKey_TransactionResourceList                    = "resource_list";
        public const string kPostKey_TransactionParams                          = "raw_parameters";
        public const string kPostKey_TransactionID                              = "transaction_id";
        public const string kPostKey_SessionID                                  = "session_id";
        public const string kPostKey_DeviceTime                                 = "device_time";
        public const string kPostKey_TransactionOffline                         = "offline";

        /// <summary>
        /// Fields of a resource-state change: the command is "set" or "unset" and names a resource,
        /// a data key and a data value.
        /// </summary>
        public const string kPostKey_ResModifyStateCommand                      = "command";
        public const string kPostKey_ResModifyStateResName                      = "resource_name";
        public const string kPostKey_ResModifyStateDataKey                      = "data_key";
        public const string kPostKey_ResModifyStateDataValue                    = "data_value";

        public const string kPostValue_ResModifyStateCommand_Set                = "set";
        public const string kPostValue_ResModifyStateCommand_Unset              = "unset";

        /// <summary>
        /// "action" carries one of the metric command values below, as produced by
        /// GetMetricActionName.
        /// </summary>
        public const string kPostKey_UpdateMetricCommand                        = "action";
        public const string kPostKey_UpdateMetricKey                            = "key";
        public const string kPostKey_UpdateMetricValue                          = "value";
        public const string kPostKey_UpdateMetricBatchCommand                   = "batch";

        /// <summary>
        /// Wire names of MetricModifyAction values; the two methods at the end map between them.
        /// </summary>
        public const string kPostValue_UpdateMetricCommand_Replace              = "replace";
        public const string kPostValue_UpdateMetricCommand_ReplaceGT            = "replace_gt";
        public const string kPostValue_UpdateMetricCommand_ReplaceLT            = "replace_lt";
        public const string kPostValue_UpdateMetricCommand_Add                  = "add";
        public const string kPostValue_UpdateMetricCommand_Subtract             = "subtract";
        public const string kPostValue_UpdateMetricCommand_Append               = "append";

        public const string kPostKey_IAPReceipt                                 = "receipt_iap";
        #endregion

        #region HTTP GET Key-Value Pairs
        /// <summary>
        /// Query-string keys for leaderboard ranking requests.
        /// </summary>
        public const string kGetKey_RankingLeaderboards                         = "leaderboards";
        public const string kGetKey_RankingScore                                = "score";
        #endregion

        /// <summary>
        /// Maps the enum to its wire string, so REPLACE_GT gives "replace_gt". INVALID_ACTION and
        /// any value without a case give string.Empty.
        /// </summary>
        public static string GetMetricActionName(MetricModifyAction _action){
            switch(_action){
                case MetricModifyAction.ADD:            return kPostValue_UpdateMetricCommand_Add;
                case MetricModifyAction.SUBTRACT:       return kPostValue_UpdateMetricCommand_Subtract;
                case MetricModifyAction.REPLACE:        return kPostValue_UpdateMetricCommand_Replace;
                case MetricModifyAction.REPLACE_GT:     return kPostValue_UpdateMetricCommand_ReplaceGT;
                case MetricModifyAction.REPLACE_LT:     return kPostValue_UpdateMetricCommand_ReplaceLT;
                case MetricModifyAction.APPEND:         return kPostValue_UpdateMetricCommand_Append;
                default:                                return string.Empty;
            }
        }

        /// <summary>
        /// Exact, case-sensitive reverse of GetMetricActionName: "add" gives ADD, while "Add", null
        /// or an unknown name give INVALID_ACTION.
        /// </summary>
        public static MetricModifyAction GetMetricActionByName(string _name){
            switch(_name){
                case kPostValue_UpdateMetricCommand_Add:            return MetricModifyAction.ADD;
                case kPostValue_UpdateMetricCommand_Subtract:       return MetricModifyAction.SUBTRACT;
                case kPostValue_UpdateMetricCommand_Replace:        return MetricModifyAction.REPLACE;
                case kPostValue_UpdateMetricCommand_ReplaceGT:      return MetricModifyAction.REPLACE_GT;
                case kPostValue_UpdateMetricCommand_ReplaceLT:      return MetricModifyAction.REPLACE_LT;
                case kPostValue_UpdateMetricCommand_Append:         return MetricModifyAction.APPEND;
                default:                                            return MetricModifyAction.INVALID_ACTION;
            }
        }
    }
}
