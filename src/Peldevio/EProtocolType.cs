/*
 * Protocol IDs in the custom range 129 to 255: EPT_LOGIN is 130, up to 136 for the compressed
 * aggregate packet.
 */
namespace Peldevio
{
    public enum EProtocolType
    {
        EPT_CUSTOM_BEGINE = 129,
        EPT_LOGIN,
        EPT_LOBBY,
        EPT_GATEWAY,
        EPT_ENTITY,
        EPT_UNIFIED_NETWORK,
        EPT_GATEWAY_AGGREGATE_PACKET,
        EPT_GATEWAY_AGGREGATE_COMPRESSED_PACKET,
        EPT_CUSTOM_END = 255,
    }
}
