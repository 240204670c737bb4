/*
 * Groups a single Paziente with separate lists of the records tied to it, so that one object can
 * carry the whole set between layers. Nothing is created in the class: the patient and every list
 * start null and stay null until assigned, so consumers must tell a null list apart from an empty
 * one. Each setter stores the list reference it receives, so the bundle and the caller share the
 * same list object.
 */
namespace Freenet.Commons.Entities
{
    using System.Collections.Generic;

    public class BundlePaziente
    {
        /// <summary>
        /// Null until assigned; the bundle does not check that the lists below belong to this
        /// patient.
        /// </summary>
        private Paziente paziente;
        /// <summary>
        /// None of the list fields has an initializer, so reading them before a setter runs yields
        /// null, not an empty list; add to a list only after assigning one.
        /// </summary>
        private List<Esenzione> esenzioni;
        private List<Problema> problemi;
        private List<Intolleranza> intolleranze;
        private List<Annotazione> annotazioniProblemi;
        private List<Accertamento> accertamenti;
        private List<FarmacoPrescrizione> farmaci;
        private List<MisuraPressione> misurePressione;
        private List<Ricovero> ricoveri;
        private List<Vaccino> vaccini;
        /// <summary>
        /// Uses the same Paziente type as the main patient, so the family members carry the same
        /// fields as the bundle's own subject.
        /// </summary>
        private List<Paziente> familiari;
        private List<Certificato> certificati;
        private List<AccessoAdx> accessiAdx;
        private List<Visita> visite;
        private List<FarmacoPT> farmaciPT;

        public Paziente Paziente
        {
            get
            {
                return this.paziente;
            }

            set
            {
                this.paziente = value;
            }
        }

        /// <summary>
        /// The getter returns the stored reference, so adding to or removing from the returned list
        /// changes the bundle's contents directly.
        /// </summary>
        public List<Esenzione> Esenzioni
        {
            get
            {
                return this.esenzioni;
            }

            // The given list is stored, not copied, so later changes the caller makes to that list
            // also show up through this property.
            set
            {
                this.esenzioni = value;
            }
        }

        public List<Problema> Problemi
        {
            get
            {
                return this.problemi;
            }

            set
            {
                this.problemi = value;
            }
        }

        public List<Intolleranza> Intolleranze
        {
            get
            {
                return this.intolleranze;
            }

            set
            {
                this.intolleranze = value;
            }
        }

        public List<Annotazione> AnnotazioniProblemi
        {
            get
            {
                return this.annotazioniProblemi;
            }

            set
            {
                this.annotazioniProblemi = value;
            }
        }

        public List<Accertamento> Accertamenti
        {
            get
            {
                return this.accertamenti;
            }

            set
            {
                this.accertamenti = value;
            }
        }

        public List<FarmacoPrescrizione> Farmaci
        {
            get
            {
                return this.farmaci;
            }

            set
            {
                this.farmaci = value;
            }
        }

        public List<MisuraPressione> MisurePressione
        {
            get
            {
                return this.misurePressione;
            }

            set
            {
                this.misurePressione = value;
            }
        }

        public List<Ricovero> Ricoveri
        {
            get
            {
                return this.ricoveri;
            }

            set
            {
                this.ricoveri = value;
            }
        }

        public List<Vaccino> Vaccini
        {
            get
            {
                return this.vaccini;
            }

            set
            {
                this.vaccini = value;
            }
        }

        public List<Paziente> Familiari
        {
            get
            {
                return this.familiari;
            }

            set
            {
                this.familiari = value;
            }
        }

        public List<Certificato> Certificati
        {
            get
            {
                return this.certificati;
            }

            set
            {
                this.certificati = value;
            }
        }

        public List<AccessoAdx> AccessiAdx
        {
            get
            {
                return this.accessiAdx;
            }

            set
            {
                this.accessiAdx = value;
            }
        }

        public List<Visita> Visite
        {
            get
            {
                return this.visite;
            }

            set
            {
                this.visite = value;
            }
        }

        public List<FarmacoPT> FarmaciPT
        {
            get
            {
                return this.farmaciPT;
            }

            set
            {
                this.farmaciPT = value;
            }
        }
    }
}
