/*
 * Serializable pair holding a URI and a WSID, both set by its constructor.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
  [Serializable]
  public class BrisaRexClaim
  {
    public string URI;

    public string WSID;

    public BrisaRexClaim(string Uri, string Wsid)
    {
      URI = Uri;
      WSID = Wsid;
    }
  }
}
