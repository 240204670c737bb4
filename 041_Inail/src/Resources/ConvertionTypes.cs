/*
 * Declares four enums of short code members; each member's int value follows its declaration order
 * from zero, so reordering changes those values.
 */
using Inail.Resources;

namespace Inail.Resources
{
    public enum FMType
    {
        M,
        F
    }

    public enum PCDType
    {
        P,
        C,
        D,
        RTP,
        RTC,
        RTD
    }

    public enum SINOType
    {
        S,
        N
    }

    public enum SettoreLavorativoType
    {
        I,
        A,
        S,
        X,
        Y,
        Z
    }
}
