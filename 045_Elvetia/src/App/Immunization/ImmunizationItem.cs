/*
 * Mutable data holder for one entry: patient and identifier strings, two flags, an error text and
 * several images, each kept in a private field behind a plain accessor with no checks or side
 * effects. Nothing ties related members together, so a caller that sets Stato must set StatoImg
 * itself, and must keep InErrore and Errore consistent by hand. A new instance has null strings
 * and images and both flags false.
 */
namespace App.Immunization
{
    internal class ImmunizationItem
    {
        /// <summary>
        /// Stored by reference. The class never copies or disposes any of its images, so whoever
        /// creates them keeps ownership.
        /// </summary>
        private System.Drawing.Image statoImg;
        
        private string nome;

        private string codiceFiscale;

        private string tipoPaz;

        private string id;

        private string stato;

        private string patientId;

        private string bundleUrl;
        
        /// <summary>
        /// This is the only image reached through GetPreviewImage and SetPreviewImage methods
        /// instead of through a property.
        /// </summary>
        private System.Drawing.Image previewImage;
        
        private System.Drawing.Image infoImage;
        
        private System.Drawing.Image xmlImage;
        
        /// <summary>
        /// False until it is set. No other member depends on it, so setting it changes nothing else
        /// in the item.
        /// </summary>
        private bool daInviare;
        
        private System.Drawing.Image eliminaImage;
        
        private bool inErrore;
        
        private string errore;

        /// <summary>
        /// Leaves every field at its default, so values arrive only through the setters.
        /// </summary>
        public ImmunizationItem()
        {
        }
        
        public System.Drawing.Image StatoImg
        {
            get
            {
                return this.statoImg;
            }
            set
            {
                this.statoImg = value;
            }
        }
        
        public string Nome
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
        
        public string CodiceFiscale
        {
            get
            {
                return this.codiceFiscale;
            }
            set
            {
                this.codiceFiscale = value;
            }
        }
        
        public string TipoPaz
        {
            get
            {
                return this.tipoPaz;
            }
            set
            {
                this.tipoPaz = value;
            }
        }
        
        public string Id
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
        
        public string Stato
        {
            get
            {
                return this.stato;
            }
            set
            {
                this.stato = value;
            }
        }
        
        public string PatientId
        {
            get
            {
                return this.patientId;
            }
            set
            {
                this.patientId = value;
            }
        }
        
        public string BundleUrl
        {
            get
            {
                return this.bundleUrl;
            }
            set
            {
                this.bundleUrl = value;
            }
        }
        
        /// <summary>
        /// Returns null until SetPreviewImage has been called.
        /// </summary>
        public System.Drawing.Image GetPreviewImage()
        {
            return this.previewImage;
        }
        
        /// <summary>
        /// Overwrites the previous reference without disposing it. Passing null clears the preview.
        /// </summary>
        public void SetPreviewImage(System.Drawing.Image image)
        {
            this.previewImage = image;
        }
        
        /// <summary>
        /// Unlike most properties here, it is named in lower case, so code that refers to it by
        /// name must use that exact spelling.
        /// </summary>
        public System.Drawing.Image info
        {
            get
            {
                return this.infoImage;
            }
            set
            {
                this.infoImage = value;
            }
        }
        
        public System.Drawing.Image xml
        {
            get
            {
                return this.xmlImage;
            }
            set
            {
                this.xmlImage = value;
            }
        }
        
        public bool DaInviare
        {
            get
            {
                return this.daInviare;
            }
            set
            {
                this.daInviare = value;
            }
        }
        
        public System.Drawing.Image Elimina
        {
            get
            {
                return this.eliminaImage;
            }
            set
            {
                this.eliminaImage = value;
            }
        }
        
        /// <summary>
        /// Independent of Errore: setting this true does not fill Errore, and setting Errore does
        /// not raise this flag.
        /// </summary>
        public bool InErrore
        {
            get
            {
                return this.inErrore;
            }
            set
            {
                this.inErrore = value;
            }
        }
        
        public string Errore
        {
            get
            {
                return this.errore;
            }
            set
            {
                this.errore = value;
            }
        }
    }
}
