/*
 * Account kinds run from EAT_NONE at 0 to EAT_MAX at 4, one past the last.
 */
namespace Peldevio
{
    public enum EAccountType
    {
        EAT_NONE = 0,
        EAT_NORMAL,
        EAT_FACEBOOK,
        EAT_OPEN_ID,
        EAT_MAX,
    }
}
