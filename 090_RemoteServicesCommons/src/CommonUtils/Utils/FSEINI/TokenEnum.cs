/*
 * Two token kinds, AUTHORIZATION and SIGNATURE, with AUTHORIZATION as default zero.
 */
namespace CommonUtils.Utils.FSEINI
{
    // TOKEN
    public enum TokenEnum
    {
        AUTHORIZATION, SIGNATURE
    }
}
