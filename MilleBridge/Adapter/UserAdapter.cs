using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Utility;
using TipoUtente = Eu.Teltaza.MilleCommons.Beans.TipoUtente;

namespace MilleBridge.Adapter
{
    /// <summary>Reads users (table users, with their holders from figure) as Beans.User.</summary>
    public partial class UserAdapter : AbstractAdapter, IUserAdapter<IUser>
    {
        private const string TitolariSql = "SELECT fi_medi FROM figure WHERE ut_code = @id";
        public UserAdapter(DBConnectionParams connectionParams) : base(connectionParams)
        {
        }

        public IUser GetUserFromId(string id)
        {
            return Load("userid = @v", id).FirstOrDefault();
        }

        public IUser GetUserFromCF(string codiceFiscale)
        {
            return Load("ut_cf = @v", codiceFiscale).FirstOrDefault();
        }

        /// <summary>The user whose login name (nomepass) is given.</summary>
        public IUser GetUserFromUsername(string username)
        {
            return Load("nomepass = @v", username).FirstOrDefault();
        }

        /// <summary>The users of that kind; USER (as the sign-in lists of 039 and 172 ask) is every user.</summary>
        public List<IUser> GetList(TipoUtente tipo)
        {
            return tipo == TipoUtente.USER ? GetList() : Load("tipo_utente = @v", Utils.TipoUtenteToString(tipo));
        }

        public List<IUser> GetList()
        {
            return Load(null, null);
        }

        public List<IUser> GetTitolari()
        {
            return GetList(TipoUtente.Titolare);
        }

        public List<IUser> GetOspiti()
        {
            return Load("sono_ospite = @v", "S");
        }

        /// <summary>Marks the user as a guest (sono_ospite S).</summary>
        public void SetUserOspite(string userid)
        {
            Storage.Execute("UPDATE users SET sono_ospite = 'S' WHERE userid = @u", MilleDbStorage.P("u", userid));
        }

        /// <summary>Removes the user with its figure links and options.</summary>
        public bool DeleteUser(string userid)
        {
            return Storage.DeleteUser(userid);
        }

        /// <summary>The holders (figure.fi_medi) the user works for.</summary>
        public List<IUser> GetTitolariACuiSonoAssociato(string id)
        {
            return Load("userid IN (" + TitolariSql + ")", id, "id");
        }

        private List<IUser> Load(string where, string value, string name = "v")
        {
            var rows = Storage.Query<users>("SELECT * FROM users" + (where == null ? "" : " WHERE " + where) + " ORDER BY userid", MilleDbStorage.P(name, value));
            return rows.Select(ToUser).ToList();
        }

        private IUser ToUser(users u)
        {
            var titolari = Storage.Query<figure>("SELECT * FROM figure WHERE ut_code = @id", MilleDbStorage.P("id", u.userid));
            // the password stays encrypted, as the host's user carries it (078 Millewin.DAO)
            var rrs = Storage.GetCredenzialiRRSNet(u.userid).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            return new User
            {
                RrsnetUsername = rrs.Length == 2 ? rrs[0] : null,
                RrsnetPassword = rrs.Length == 2 ? rrs[1] : null,
                IdMw = new IdMwUser(u.userid),
                Username = u.nomepass,
                Nome = u.nomeuser,
                Cognome = u.cognomeuser,
                CodiceFiscale = u.ut_cf,
                PartitaIva = u.ut_pi,
                Password = u.parola,
                Email = u.email,
                CodiceRegionale = u.codice_regionale,
                // the installation's region (opzioni\regione) and the user's ASL, as the host keeps them
                CodiceRegione = Storage.GetRecuperaCodiceRegione(),
                CodiceAsl = u.ut_usl,
                SonoOspite = u.sono_ospite == "S",
                Tipo = Utils.StringToTipoUtente(u.tipo_utente),
                DataAggiornamento = u.data_upd,
                TitolariAssociati = titolari.Select(f => f.fi_medi).ToList(),
            };
        }
    }
}
