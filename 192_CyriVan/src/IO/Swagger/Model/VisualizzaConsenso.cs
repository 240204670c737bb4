using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Lookup request for a patient's consent. It carries only the patient tax code, sent under the
    /// key cf_assistito.
    /// </summary>
    [DataContract]
    public class VisualizzaConsenso :  IEquatable<VisualizzaConsenso>
    {
        /// <summary>
        /// Codice Fiscale dell&#39;Assistito &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio
        /// </summary>
        /// <value>Codice Fiscale dell&#39;Assistito &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio</value>
        [DataMember(Name="cf_assistito", EmitDefaultValue=false)]
        public string CfAssistito { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualizzaConsenso" /> class.
        /// </summary>
        /// <param name="cfAssistito">Codice Fiscale dell&#39;Assistito &lt;BR&gt; Formato: stringa di 16 caratteri alfanumerici &lt;BR&gt; Campo Obbligatorio (required).</param>
        public VisualizzaConsenso(string cfAssistito = null)
        {
            // to ensure "cfAssistito" is required (not null)
            if (cfAssistito == null)
            {
                // A null tax code is rejected when the request is built. An empty or wrongly sized
                // string is not checked here.
                throw new System.IO.InvalidDataException("CfAssistito is a required property for VisualizzaConsenso and cannot be null");
            }
            else
            {
                this.CfAssistito = cfAssistito;
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints the tax code as it is. Any log that records this output will contain the
            // patient identifier.
            var sb = new StringBuilder();
            sb.Append("class VisualizzaConsenso {\n");
            sb.Append("  CfAssistito: ").Append(CfAssistito).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Gives an indented JSON object with the single key cf_assistito.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument or an object of another type gives false.
            return this.Equals(obj as VisualizzaConsenso);
        }

        /// <summary>
        /// Returns true if VisualizzaConsenso instances are equal
        /// </summary>
        /// <param name="other">Instance of VisualizzaConsenso to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(VisualizzaConsenso other)
        {
            if (other == null)
                return false;

            // Equality depends only on the tax code, compared ordinally. Two requests for the same
            // patient are equal.
            return 
                (
                    this.CfAssistito == other.CfAssistito ||
                    this.CfAssistito != null &&
                    this.CfAssistito.Equals(other.CfAssistito)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // One field cannot really overflow, but unchecked keeps the same rules as the other
            // models.
            unchecked // Overflow is fine, just wrap
            {
                // With a tax code set, the result is 41 * 59, which is 2419, plus that string's
                // hash. With it null, the result is 41.
                int hash = 41;
                if (this.CfAssistito != null)
                    hash = hash * 59 + this.CfAssistito.GetHashCode();
                return hash;
            }
        }

    }
}
