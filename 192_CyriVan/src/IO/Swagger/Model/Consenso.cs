using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Wire model for one consent record. Property names map to the snake_case JSON keys through
    /// DataMember, so renaming a C# property does not change the payload. EmitDefaultValue=false
    /// leaves null fields out of the JSON.
    /// </summary>
    [DataContract]
    public class Consenso :  IEquatable<Consenso>
    {
        /// <summary>
        /// Codice Fiscale dell&#39;Assistito &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio
        /// </summary>
        /// <value>Codice Fiscale dell&#39;Assistito &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio</value>
        [DataMember(Name="cf_assistito", EmitDefaultValue=false)]
        public string CfAssistito { get; set; }

        /// <summary>
        /// Codice Fiscale del Delegato primario &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo
        /// </summary>
        /// <value>Codice Fiscale del Delegato primario &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo</value>
        [DataMember(Name="cf_delegato_1", EmitDefaultValue=false)]
        public string CfDelegato1 { get; set; }

        /// <summary>
        /// Codice Fiscale del Delegato secondario &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo
        /// </summary>
        /// <value>Codice Fiscale del Delegato secondario &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo</value>
        [DataMember(Name="cf_delegato_2", EmitDefaultValue=false)]
        public string CfDelegato2 { get; set; }

        /// <summary>
        /// Codice della farmacia rilevato dal sistema &lt;BR&gt; Formato: stringa di 7 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio
        /// </summary>
        /// <value>Codice della farmacia rilevato dal sistema &lt;BR&gt; Formato: stringa di 7 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio</value>
        [DataMember(Name="codice_farmacia", EmitDefaultValue=false)]
        public string CodiceFarmacia { get; set; }

        /// <summary>
        /// Codice della regione rilevato dal ssistema &lt;BR&gt; Formato: stringa di 3 caratteri &lt;BR&gt; Campo Obbligatorio
        /// </summary>
        /// <value>Codice della regione rilevato dal ssistema &lt;BR&gt; Formato: stringa di 3 caratteri &lt;BR&gt; Campo Obbligatorio</value>
        [DataMember(Name="regione_farmacia", EmitDefaultValue=false)]
        public string RegioneFarmacia { get; set; }

        /// <summary>
        /// Codice della ASL di competenza della farmacia del consenso &lt;BR&gt;Format: stringa di 3 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo
        /// </summary>
        /// <value>Codice della ASL di competenza della farmacia del consenso &lt;BR&gt;Format: stringa di 3 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo</value>
        [DataMember(Name="asl_farmacia", EmitDefaultValue=false)]
        public string AslFarmacia { get; set; }

        /// <summary>
        /// Indicazione consenso &lt;BR&gt; 0 - legittimi dinieghi &lt;BR&gt; 1 - legittimi consensi &lt;BR&gt; Campo Obbligatorio
        /// </summary>
        /// <value>Indicazione consenso &lt;BR&gt; 0 - legittimi dinieghi &lt;BR&gt; 1 - legittimi consensi &lt;BR&gt; Campo Obbligatorio</value>
        [DataMember(Name="consenso", EmitDefaultValue=false)]
        public string _Consenso { get; set; }

        /// <summary>
        /// Versione dell&#39;informativa &lt;BR&gt; Formato: (aaaa-mm-gg) &lt;BR&gt; Campo Obbligatorio
        /// </summary>
        /// <value>Versione dell&#39;informativa &lt;BR&gt; Formato: (aaaa-mm-gg) &lt;BR&gt; Campo Obbligatorio</value>
        [DataMember(Name="versione_informativa", EmitDefaultValue=false)]
        public string VersioneInformativa { get; set; }

        /// <summary>
        /// Data di acquisizione del consenso &lt;BR&gt; Formato: formato yyyy-MM-dd’T’HH:mm:ss.SSSZ &lt;BR&gt; Campo Facoltativo
        /// </summary>
        /// <value>Data di acquisizione del consenso &lt;BR&gt; Formato: formato yyyy-MM-dd’T’HH:mm:ss.SSSZ &lt;BR&gt; Campo Facoltativo</value>
        [DataMember(Name="data_consenso", EmitDefaultValue=false)]
        public string DataConsenso { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Consenso" /> class.
        /// </summary>
        /// <param name="cfAssistito">Codice Fiscale dell&#39;Assistito &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio (required).</param>
        /// <param name="cfDelegato1">Codice Fiscale del Delegato primario &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo.</param>
        /// <param name="cfDelegato2">Codice Fiscale del Delegato secondario &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo.</param>
        /// <param name="codiceFarmacia">Codice della farmacia rilevato dal sistema &lt;BR&gt; Formato: stringa di 7 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio.</param>
        /// <param name="regioneFarmacia">Codice della regione rilevato dal ssistema &lt;BR&gt; Formato: stringa di 3 caratteri &lt;BR&gt; Campo Obbligatorio.</param>
        /// <param name="aslFarmacia">Codice della ASL di competenza della farmacia del consenso &lt;BR&gt;Format: stringa di 3 caratteri alfanumerici &lt;BR&gt; Campo Facoltativo.</param>
        /// <param name="consenso">Indicazione consenso &lt;BR&gt; 0 - legittimi dinieghi &lt;BR&gt; 1 - legittimi consensi &lt;BR&gt; Campo Obbligatorio (required).</param>
        /// <param name="versioneInformativa">Versione dell&#39;informativa &lt;BR&gt; Formato: (aaaa-mm-gg) &lt;BR&gt; Campo Obbligatorio (required).</param>
        /// <param name="dataConsenso">Data di acquisizione del consenso &lt;BR&gt; Formato: formato yyyy-MM-dd’T’HH:mm:ss.SSSZ &lt;BR&gt; Campo Facoltativo.</param>
        public Consenso(string cfAssistito = null, string cfDelegato1 = null, string cfDelegato2 = null, string codiceFarmacia = null, string regioneFarmacia = null, string aslFarmacia = null, string consenso = null, string versioneInformativa = null, string dataConsenso = null)
        {
            // to ensure "cfAssistito" is required (not null)
            if (cfAssistito == null)
            {
                // The patient tax code is checked before the consent flag. If both are null, this
                // message is the one the caller sees.
                throw new System.IO.InvalidDataException("CfAssistito is a required property for Consenso and cannot be null");
            }
            else
            {
                this.CfAssistito = cfAssistito;
            }
            // to ensure "consenso" is required (not null)
            if (consenso == null)
            {
                // The consent flag is a string, not a bool or int. Any non-null text passes here,
                // and values are not checked against the documented 0 and 1.
                throw new System.IO.InvalidDataException("_Consenso is a required property for Consenso and cannot be null");
            }
            else
            {
                this._Consenso = consenso;
            }
            this.VersioneInformativa = versioneInformativa;

            // The optional delegate codes and the acquisition date are stored as given, so null
            // stays null and is left out of the JSON.
            this.CfDelegato1 = cfDelegato1;
            this.CfDelegato2 = cfDelegato2;
            this.CodiceFarmacia = codiceFarmacia;
            this.RegioneFarmacia = regioneFarmacia;
            this.AslFarmacia = aslFarmacia;
            this.DataConsenso = dataConsenso;
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null properties append nothing, so an unset field prints as an empty value after its
            // label. The output is for reading, not for parsing back.
            var sb = new StringBuilder();
            sb.Append("class Consenso {\n");
            sb.Append("  CfAssistito: ").Append(CfAssistito).Append("\n");
            sb.Append("  CfDelegato1: ").Append(CfDelegato1).Append("\n");
            sb.Append("  CfDelegato2: ").Append(CfDelegato2).Append("\n");
            sb.Append("  CodiceFarmacia: ").Append(CodiceFarmacia).Append("\n");
            sb.Append("  RegioneFarmacia: ").Append(RegioneFarmacia).Append("\n");
            sb.Append("  AslFarmacia: ").Append(AslFarmacia).Append("\n");
            sb.Append("  _Consenso: ").Append(_Consenso).Append("\n");
            sb.Append("  VersioneInformativa: ").Append(VersioneInformativa).Append("\n");
            sb.Append("  DataConsenso: ").Append(DataConsenso).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes every public property with indented formatting. The byte output is
            // therefore larger than a compact form, which matters if it is sent or logged in bulk.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument or an object of another type becomes null after the cast, so both
            // give false.
            return this.Equals(obj as Consenso);
        }

        /// <summary>
        /// Returns true if Consenso instances are equal
        /// </summary>
        /// <param name="other">Instance of Consenso to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Consenso other)
        {
            // Fields are compared one by one below. Two nulls count as equal, and non-null strings
            // use ordinal, case-sensitive comparison. For example, a lower-case tax code is not
            // equal to the same code in upper case.
            if (other == null)
                return false;

            // Every serialized field takes part. If a property is added, it must also be added
            // here and in GetHashCode, or equal objects may hash differently.
            return 
                (
                    this.CfAssistito == other.CfAssistito ||
                    this.CfAssistito != null &&
                    this.CfAssistito.Equals(other.CfAssistito)
                ) && 
                (
                    this.CfDelegato1 == other.CfDelegato1 ||
                    this.CfDelegato1 != null &&
                    this.CfDelegato1.Equals(other.CfDelegato1)
                ) && 
                (
                    this.CfDelegato2 == other.CfDelegato2 ||
                    this.CfDelegato2 != null &&
                    this.CfDelegato2.Equals(other.CfDelegato2)
                ) && 
                (
                    this.CodiceFarmacia == other.CodiceFarmacia ||
                    this.CodiceFarmacia != null &&
                    this.CodiceFarmacia.Equals(other.CodiceFarmacia)
                ) && 
                (
                    this.RegioneFarmacia == other.RegioneFarmacia ||
                    this.RegioneFarmacia != null &&
                    this.RegioneFarmacia.Equals(other.RegioneFarmacia)
                ) && 
                (
                    this.AslFarmacia == other.AslFarmacia ||
                    this.AslFarmacia != null &&
                    this.AslFarmacia.Equals(other.AslFarmacia)
                ) && 
                (
                    this._Consenso == other._Consenso ||
                    this._Consenso != null &&
                    this._Consenso.Equals(other._Consenso)
                ) && 
                (
                    this.VersioneInformativa == other.VersioneInformativa ||
                    this.VersioneInformativa != null &&
                    this.VersioneInformativa.Equals(other.VersioneInformativa)
                ) && 
                (
                    this.DataConsenso == other.DataConsenso ||
                    this.DataConsenso != null &&
                    this.DataConsenso.Equals(other.DataConsenso)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiply-and-add over nine fields can exceed int range. unchecked makes it wrap
            // instead of throwing, even in builds with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41, and each non-null field does hash = hash * 59 + field hash. With
                // only CfAssistito set, the result is 2419 plus that string's hash. An object with
                // every field null returns 41.
                int hash = 41;
                // Null fields are skipped rather than mixed in as zero. This still agrees with
                // Equals, because two nulls are equal there.
                if (this.CfAssistito != null)
                    hash = hash * 59 + this.CfAssistito.GetHashCode();
                if (this.CfDelegato1 != null)
                    hash = hash * 59 + this.CfDelegato1.GetHashCode();
                if (this.CfDelegato2 != null)
                    hash = hash * 59 + this.CfDelegato2.GetHashCode();
                if (this.CodiceFarmacia != null)
                    hash = hash * 59 + this.CodiceFarmacia.GetHashCode();
                if (this.RegioneFarmacia != null)
                    hash = hash * 59 + this.RegioneFarmacia.GetHashCode();
                if (this.AslFarmacia != null)
                    hash = hash * 59 + this.AslFarmacia.GetHashCode();
                if (this._Consenso != null)
                    hash = hash * 59 + this._Consenso.GetHashCode();
                if (this.VersioneInformativa != null)
                    hash = hash * 59 + this.VersioneInformativa.GetHashCode();
                if (this.DataConsenso != null)
                    hash = hash * 59 + this.DataConsenso.GetHashCode();
                return hash;
            }
        }

    }
}
