namespace Beans
{
    /// <summary>
    /// The prognosis of an INAIL certificate: PrognosiNormale, AssenzaPrognosi or
    /// PrognosiRiservata; the concrete type tells which.
    /// </summary>
    public interface iPrognosi
    {
    }
}
