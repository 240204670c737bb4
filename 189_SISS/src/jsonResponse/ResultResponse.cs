/*
 * Status, code, error and redirect URI from the login result, returned by GetResultResponse.
 */
namespace SISS.jsonResponse
{
    public class ResultResponse
    {
        public string status { get; set; }

        public string code { get; set; }

        public string error { get; set; }

        public string redirect_uri { get; set; }
    }
}
