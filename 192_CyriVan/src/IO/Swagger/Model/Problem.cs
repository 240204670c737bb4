using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Error reply from the service. Each field is optional and is left out of the JSON when null.
    /// </summary>
    [DataContract]
    public class Problem :  IEquatable<Problem>
    {
        /// <summary>
        /// Dettagli errore
        /// </summary>
        /// <value>Dettagli errore</value>
        [DataMember(Name="detail", EmitDefaultValue=false)]
        public string Detail { get; set; }

        /// <summary>
        /// link alla documentazione
        /// </summary>
        /// <value>link alla documentazione</value>
        [DataMember(Name="more_info", EmitDefaultValue=false)]
        public string MoreInfo { get; set; }

        /// <summary>
        /// URI riferimento occorrenza problema
        /// </summary>
        /// <value>URI riferimento occorrenza problema</value>
        [DataMember(Name="instance", EmitDefaultValue=false)]
        public string Instance { get; set; }

        /// <summary>
        /// Codice HTTP
        /// </summary>
        /// <value>Codice HTTP</value>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public int? Status { get; set; }

        /// <summary>
        /// Errore
        /// </summary>
        /// <value>Errore</value>
        [DataMember(Name="title", EmitDefaultValue=false)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Problem" /> class.
        /// </summary>
        /// <param name="detail">Dettagli errore.</param>
        /// <param name="moreInfo">link alla documentazione.</param>
        /// <param name="instance">URI riferimento occorrenza problema.</param>
        /// <param name="status">Codice HTTP.</param>
        /// <param name="title">Errore.</param>
        /// <param name="type">Type (default to &quot;about:blank&quot;).</param>
        public Problem(string detail = null, string moreInfo = null, string instance = null, int? status = null, string title = null, string type = "about:blank")
        {
            // These five fields are copied without checks. Any of them may be null, and a null
            // Status is omitted from the JSON.
            this.Detail = detail;
            this.MoreInfo = moreInfo;
            this.Instance = instance;
            this.Status = status;
            this.Title = title;
            // use default value if no "type" provided
            if (type == null)
            {
                // Passing null explicitly still yields "about:blank", the same as omitting the
                // argument. Only the property setter can leave Type null afterwards.
                this.Type = "about:blank";
            }
            else
            {
                this.Type = type;
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Status is a nullable int. A null value appends nothing, and a value appends its
            // number in the current culture's format.
            var sb = new StringBuilder();
            sb.Append("class Problem {\n");
            sb.Append("  Detail: ").Append(Detail).Append("\n");
            sb.Append("  MoreInfo: ").Append(MoreInfo).Append("\n");
            sb.Append("  Instance: ").Append(Instance).Append("\n");
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Uses the same indented Newtonsoft output as the other models.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A non-Problem or null argument casts to null and compares as unequal.
            return this.Equals(obj as Problem);
        }

        /// <summary>
        /// Returns true if Problem instances are equal
        /// </summary>
        /// <param name="other">Instance of Problem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Problem other)
        {
            if (other == null)
                return false;

            // Status compares as a nullable int: equal when both are null or both hold the same
            // number. The string fields use ordinal comparison.
            return 
                (
                    this.Detail == other.Detail ||
                    this.Detail != null &&
                    this.Detail.Equals(other.Detail)
                ) && 
                (
                    this.MoreInfo == other.MoreInfo ||
                    this.MoreInfo != null &&
                    this.MoreInfo.Equals(other.MoreInfo)
                ) && 
                (
                    this.Instance == other.Instance ||
                    this.Instance != null &&
                    this.Instance.Equals(other.Instance)
                ) && 
                (
                    this.Status == other.Status ||
                    this.Status != null &&
                    this.Status.Equals(other.Status)
                ) && 
                (
                    this.Title == other.Title ||
                    this.Title != null &&
                    this.Title.Equals(other.Title)
                ) && 
                (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Same 41/59 scheme as the other models. An object with only Type set to "about:blank"
            // hashes to 2419 plus that string's hash.
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                if (this.Detail != null)
                    hash = hash * 59 + this.Detail.GetHashCode();
                if (this.MoreInfo != null)
                    hash = hash * 59 + this.MoreInfo.GetHashCode();
                if (this.Instance != null)
                    hash = hash * 59 + this.Instance.GetHashCode();
                // Skipping a null Status keeps hashing consistent with Equals, where two null
                // statuses are equal.
                if (this.Status != null)
                    hash = hash * 59 + this.Status.GetHashCode();
                if (this.Title != null)
                    hash = hash * 59 + this.Title.GetHashCode();
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                return hash;
            }
        }

    }
}
