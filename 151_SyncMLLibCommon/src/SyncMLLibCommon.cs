/*
 * Declares three enums for sync roles, request methods and sync directions. Each member has an
 * explicit integer value, and they are listed out of numeric order, so casts rely on those numbers
 * rather than on declaration order.
 */
namespace SyncMLLibCommon
{
    public enum SyncSide
    {
        SERVER = 2,
        SERVER_REFRESH_ONLY = 3,
        SERVER_ALERT = 4,
        CLIENT = 0,
        CLIENT_REFRESH_ONLY = 1
    } //enum SyncSide

    public enum SyncMethod
    {
        PUT = 3,
        DELETE = 0,
        GET = 1,
        GET_DELETED_PATIENT = 2
    } //enum SyncMethod

    public enum SyncWay
    {
        ONE_WAY = 0,
        TWO_WAY = 1,
        TWO_WAY_SLOW = 2
    } //enum SyncWay
}
