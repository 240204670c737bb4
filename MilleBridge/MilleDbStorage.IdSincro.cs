// The sync mark MilleACN (199) sets on the holder while its certificate forms are open: users.id_sincro.
namespace MilleBridge
{
    public partial class MilleDbStorage
    {
        /// <summary>
        /// On opening (noSync true) users.id_sincro takes the "NoSync" mark with the time (yyyyMMddHHmmss), which keeps
        /// the RRS sync off that user (216 clears marks older than 24 hours); on closing it takes idSincro, or the
        /// current time as text when that is empty.
        /// </summary>
        public void ManageIdSincro(string userid, string idSincro, bool noSync)
        {
            if (noSync)
                Execute("UPDATE users SET id_sincro = 'NoSync' || TO_CHAR(NOW(), 'YYYYMMDDHH24MISS') WHERE userid = @u", P("u", userid));
            else
                Execute("UPDATE users SET id_sincro = COALESCE(NULLIF(@s, ''), TO_CHAR(NOW(), 'YYYY-MM-DD HH24:MI:SS')) WHERE userid = @u",
                    P("u", userid), P("s", idSincro ?? string.Empty));
        }
    }
}
