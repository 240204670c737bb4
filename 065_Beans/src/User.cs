/*
 * Describes a user account with identity, contract, regional codes, login and printer settings,
 * and converts it to other forms. User is a plain property bag. UserExtensionMethods works on any
 * IUser: it builds a Practitioner from a subset of the user's members and maps the contract type
 * to a readable label. Nothing is shared between calls, so each one reads the user as it is at
 * that moment.
 */
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;

namespace Beans
{
    /// <summary>
    /// Each property only reads or writes its own field or auto-property; no setter checks or
    /// converts its value.
    /// </summary>
    public class User : IUser, INorvatecUser
    {
        private string username;
        private IdMwUser idMw;
        private string cognome;
        private string nome;
        private TipoUtente tipo;
        private TipoContratto contratto;
        private bool sonoOspite;
        private string codiceStrutturaSanitaria;
        private string codiceRegionale;
        private string codiceRegione;
        private string codiceFiscale;
        private string partitaIva;
        private string codiceAsl;
        private string codiceDistretto;
        private string password;
        private string email;
        private Timbro timbro;
        private IdMwUser _sostitutoAttualeIdMw;
        private int _stampaDiretta;
        private string _defaultPrinter;
        private string _defaultPrinterNoSSN;
        private string _defaultPrinterDemat;
        private string _defaultPrinterDematColl;
        private Indirizzo domicilio;
        private string telefono;
        private string cellulare;
        private string rrsnetUsername;
        private string rrsnetPassword;
        private string qualifica;
        private string codiceEsterno;
        private bool collaboratoriAbilitatiAScarico;
        private DateTime? dataNascita;
        private DateTime? dataAggiornamento;
        private string titoloProfessionale;
        private string bloccoNote;

        public string RrsnetUsername { get => rrsnetUsername; set => rrsnetUsername = value; }
        public string RrsnetPassword { get => rrsnetPassword; set => rrsnetPassword = value; }
        public string Password { get => password; set => password = value; }

        public string Username { get => username; set => username = value; }

        public IdMwUser IdMw { get => idMw; set => idMw = value; }
        public string Cognome { get => cognome; set => cognome = value; }
        public string Nome { get => nome; set => nome = value; }
        public TipoUtente Tipo { get => tipo; set => tipo = value; }
        public TipoContratto Contratto { get => contratto; set => contratto = value; }
        public bool SonoOspite { get => sonoOspite; set => sonoOspite = value; }
        public string CodiceStrutturaSanitaria { get => codiceStrutturaSanitaria; set => codiceStrutturaSanitaria = value; }
        public string CodiceRegionale { get => codiceRegionale; set => codiceRegionale = value; }
        public string CodiceRegione { get => codiceRegione; set => codiceRegione = value; }
        public string CodiceFiscale { get => codiceFiscale; set => codiceFiscale = value; }
        public string PartitaIva { get => partitaIva; set => partitaIva = value; }
        public string CodiceAsl { get => codiceAsl; set => codiceAsl = value; }
        public string CodiceDistretto { get => codiceDistretto; set => codiceDistretto = value; }
        public string Email { get => email; set => email = value; }
        public Timbro TimbroRicetta { get => timbro; set => timbro = value; }
        /// <summary>
        /// Starts as an empty list, so TitolariAssociati can be read and added to without a null
        /// check until a caller assigns another list.
        /// </summary>
        private IList<string> titolariAssociati = new List<string>();
        public IList<string> TitolariAssociati { get => titolariAssociati; set => titolariAssociati = value; }
        public IdMwUser SostitutoAttualeIdMw { get => _sostitutoAttualeIdMw; set => _sostitutoAttualeIdMw = value; }
        public int StampaDiretta { get => _stampaDiretta; set => _stampaDiretta = value; }
        public string DefaultPrinter { get => _defaultPrinter; set => _defaultPrinter = value; }
        public string DefaultPrinterNoSSN { get => _defaultPrinterNoSSN; set => _defaultPrinterNoSSN = value; }
        public string DefaultPrinterDemat { get => _defaultPrinterDemat; set => _defaultPrinterDemat = value; }
        public string DefaultPrinterDematColl { get => _defaultPrinterDematColl; set => _defaultPrinterDematColl = value; }
        private bool _isSostitutoCensitoAsl;
        public bool IsSostitutoCensitoAsl { get => _isSostitutoCensitoAsl; set => _isSostitutoCensitoAsl = value; }
        public Indirizzo Domicilio { get => domicilio; set => domicilio = value; }
        public string Telefono { get => telefono; set => telefono = value; }
        public string Cellulare { get => cellulare; set => cellulare = value; }
        public string Qualifica { get => qualifica; set => qualifica = value; }
        public string CodiceEsterno { get => codiceEsterno; set => codiceEsterno = value; }
        public bool CollaboratoriAbilitatiAScarico { get => collaboratoriAbilitatiAScarico; set => collaboratoriAbilitatiAScarico = value; }
        /// <summary>
        /// These three flags are auto-properties with no named field and read false until set.
        /// </summary>
        public bool PasswordProvvisoria { get; set; }
        public bool PasswordCriptata { get; set; }
        public bool PasswordCriptataCaseSensitive { get; set; }
        public DateTime? DataNascita { get => dataNascita; set => dataNascita = value; }
        public DateTime? DataAggiornamento { get => dataAggiornamento; set => dataAggiornamento = value; }
        public string TitoloProfessionale { get => titoloProfessionale; set => titoloProfessionale = value; }
        public string BloccoNote { get => bloccoNote; set => bloccoNote = value; }
        /// <summary>
        /// The three registration properties are auto-properties without named fields; GetUserDemat
        /// copies all three into Practitioner.
        /// </summary>
        public string NumeroIscrizioneAlbo { get; set; }
        public string ProvinciaIscrizioneAlbo { get; set; }
        public string RegioneIscrizioneAlbo { get; set; }

        /// <summary>
        /// Joins Cognome and Nome with one space, so "A" and "B" give "A B"; a null Nome leaves a
        /// trailing space.
        /// </summary>
        public override string ToString()
        {
            return Cognome + " " + Nome;
        }
    }

    public static class UserExtensionMethods
    {
        /// <summary>
        /// Builds a new Practitioner from identity, registration, contact and contract members.
        /// Username, the passwords, the printer settings, TimbroRicetta, SostitutoAttualeIdMw and
        /// TitolariAssociati are not copied.
        /// </summary>
        public static Practitioner GetUserDemat(this IUser user)
        {
            return new Practitioner
            {
                Cognome = user.Cognome,
                Nome = user.Nome,
                CodiceFiscale = user.CodiceFiscale,
                CodiceRegionale = user.CodiceRegionale,
                CodiceStrutturaSanitaria = user.CodiceStrutturaSanitaria,
                NumeroIscrizioneAlbo = user.NumeroIscrizioneAlbo,
                ProvinciaIscrizioneAlbo = user.ProvinciaIscrizioneAlbo,
                RegioneIscrizioneAlbo = user.RegioneIscrizioneAlbo,
                TitoloProfessionale = user.TitoloProfessionale,
                CodiceRegione = user.CodiceRegione,
                CodiceAsl = user.CodiceAsl,
                Email = user.Email,
                Cellulare = user.Cellulare,
                Telefono = user.Telefono,
                IsSostitutoCensitoAsl = user.IsSostitutoCensitoAsl,
                Contratto = user.Contratto,
                Tipo = user.Tipo,
                Domicilio = user.Domicilio
            };
        }

        /// <summary>
        /// Maps each listed TipoContratto to a fixed Italian label. Any value without a case,
        /// including a value added to the enum later, falls to the default and gets the same label
        /// as CONVENZIONATO_MMG.
        /// </summary>
        public static string GetDescrizioneContratto(this IUser user)
        {
            switch (user.Contratto)
            {
                case TipoContratto.CONVENZIONATO_CONTINUITA_ASSISTENZIALE:
                    return "Medico di Continuità Assistenziale";
                case TipoContratto.CONVENZIONATO_MMG:
                    return "Medico di Medicina Generale";
                case TipoContratto.CONVENZIONATO_PLS:
                    return "Pediatra di Libera Scelta";
                case TipoContratto.DIPENDENTE_CON_ALPI_PRIVATA:
                    return "Medico Specialista di Struttura Privata Accreditata";
                case TipoContratto.DIPENDENTE_CON_SPECIALISTICA_AMBULATORIALE:
                    return "Specialista Ambulatoriale";
                case TipoContratto.SPECIALIZZANDO_O_TIROCINANTE:
                    return "Tirocinante o Specializzando";
                case TipoContratto.SPECIALIZZAZIONE:
                    return "Altra specializzazione";
                case TipoContratto.NESSUNA_CONVENZIONE_NAZIONALE:
                    return "Nessuna convenzione SSR";
                default:
                    return "Medico di Medicina Generale";
            }
        }
    }
}
