/*
 * Carries one Medico's identity strings together with a Cartella and a list of Group objects.
 * Every field is a pass-through property with no initializer, so the Cartella and the group list
 * are null until assigned. Setters store the given references, so the Cartella and list objects
 * are shared with whoever supplied them.
 */
namespace Freenet.Commons
{
    using System;
    using System.Collections.Generic;

    public class Medico
    {
        /// <summary>
        /// The string fields start null and are stored as given, with no format or uniqueness
        /// check.
        /// </summary>
        private String id;
        private String codicefiscale;
        private String cognome;
        private String nome;
        private String codiceregionale;
        private String regione;
        /// <summary>
        /// Null until assigned; nothing here creates a Cartella.
        /// </summary>
        private Cartella cartella;
        /// <summary>
        /// Null rather than empty until a list is assigned; a Medico with no groups may therefore
        /// carry either null or an empty list.
        /// </summary>
        private List<Group> groups;

        public String Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        public String Codicefiscale
        {
            get
            {
                return this.codicefiscale;
            }

            set
            {
                this.codicefiscale = value;
            }
        }

        public String Cognome
        {
            get
            {
                return this.cognome;
            }

            set
            {
                this.cognome = value;
            }
        }

        public String Nome
        {
            get
            {
                return this.nome;
            }

            set
            {
                this.nome = value;
            }
        }

        public String Codiceregionale
        {
            get
            {
                return this.codiceregionale;
            }

            set
            {
                this.codiceregionale = value;
            }
        }

        public String Regione
        {
            get
            {
                return this.regione;
            }

            set
            {
                this.regione = value;
            }
        }

        public Cartella Cartella
        {
            get
            {
                return this.cartella;
            }

            set
            {
                this.cartella = value;
            }
        }

        public List<Group> Groups
        {
            get
            {
                return this.groups;
            }

            // Stores the reference itself, so later changes to the caller's list are visible
            // through Groups.
            set
            {
                this.groups = value;
            }
        }
    }
}
