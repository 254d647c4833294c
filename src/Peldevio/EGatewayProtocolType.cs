/*
 * Gateway message codes numbered implicitly from 0 in declaration order, covering handshake, keys,
 * subscription, messaging, login, character and map requests.
 */
namespace Peldevio
{
    public enum EGatewayProtocolType
    {
        /// <summary>
        /// Each value depends only on its position, so inserting or reordering a member renumbers
        /// every member after it.
        /// </summary>
        EGMT_ASKHANDLE = 0,
        EGMT_REPLYHANDLE,
        EGMT_ADDRESSNOTEXISTS,
        EGMT_AUTHENTICATION,
        EGMT_RANDOMKEY,
        EGMT_PUBLICKEY,
        EGMT_CREATE_ACCOUNT_RESULT,
        EGMT_REGISTER_GATEWAY,
        EGMT_SUBSCRIBE,
        EGMT_SUBSCRIBE_OK,
        EGMT_SUBSCRIBE_FAIL,
        EGMT_UNSUBSCRIBE,
        EGMT_UNSUBSCRIBE_OK,
        EGMT_UNSUBSCRIBE_FAIL,
        EGMT_SENDMESSAGE,
        EGMT_BROADCAST,
        EGMT_LOGOUTCLIENT,
        EGMT_STRESS_TEST,
        EGMT_VERSION,
        EGMT_REQUEST_PUBLICKEY,
        EGMT_FORWARD,
        EGMT_CONNECTIONLOST,
        EGMT_LOGIN,
        EGMT_LOGIN_TOKEN,
        EGMT_CREATE_ACCOUNT,
        EGMT_SERVER_LIST,
        EGMT_CHAR_LIST,
        EGMT_INSTANCE_LIST,
        EGMT_INSTANCE_CROWDED,
        EGMT_SELECT_CHARACTER,
        EGMT_SELECT_INSTANCE,
        EGMT_CREATE_CHARACTER,
        EGMT_DELETE_CHARACTER,
        EGMT_RECOVER_CHARACTER,
        EGMT_GET_AVATAR_INFO,
        EGMT_CHARACTER_AVATAR_INFO,
        EGMT_LOADMAP,
        /// <summary>
        /// EGMT_MAX comes out as 37, equal to the number of codes before it.
        /// </summary>
        EGMT_MAX,
    }
}
