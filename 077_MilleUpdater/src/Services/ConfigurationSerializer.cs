/*
 * Turns a Configuration into the JSON text sent to a server through RestSharp, building the
 * document by hand with JObject so that the field names and shapes are fixed here. Scalar fields
 * are always written, even when null, while collections and nested objects appear only when
 * present and, for lists, non-empty. Before returning, it logs a copy of the payload with the
 * database connection masked.
 */
using log4net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.Xml.Serialization;

namespace MilleUpdater.Services
{
    /// <summary>
    /// Class ConfigInfoSerializer.
    /// Implements the <see cref="RestSharp.Serializers.ISerializer" />
    /// </summary>
    /// <seealso cref="RestSharp.Serializers.ISerializer" />
    public class ConfigurationSerializer : ISerializer
    {
        /// <summary>
        /// The serializer
        /// </summary>
        private readonly JsonSerializer _serializer;

        /// <summary>
        /// Shared by all instances and used to log each serialized payload.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ConfigurationSerializer));
  

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSerializer"/> class.
        /// </summary>
        public ConfigurationSerializer()
        {
            ContentType = "application/json";
            // Null and default values are kept rather than dropped when this serializer writes.
            _serializer = new JsonSerializer
            {
                MissingMemberHandling = MissingMemberHandling.Ignore,  // Note this allows to ignore unwanted properties sent by web service
                NullValueHandling = NullValueHandling.Include,
                DefaultValueHandling = DefaultValueHandling.Include

            };
        }

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        /// <value>The date format.</value>
        public string DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the namespace.
        /// </summary>
        /// <value>The namespace.</value>
        public string Namespace { get; set; }

        /// <summary>
        /// Gets or sets the name of the root element.
        /// </summary>
        /// <value>The name of the root element.</value>
        public string RootElement { get; set; }

        /// <summary>
        /// Serializes the specified configuration information in a JSON object
        /// </summary>
        /// <param name="obj">The configuration information.</param>
        /// <returns>System.String.</returns>
        public string Serialize(object obj)
        {
            // Only an object whose exact runtime type is Configuration is accepted; a subclass
            // also throws here, and a null obj fails on GetType with a NullReferenceException.
            if (obj.GetType() != typeof(Configuration))
                throw new Exception("Tipi non corrispondenti");

            Configuration configuration = (Configuration)obj;

            //Creo il jobject
            Newtonsoft.Json.Linq.JObject jOBJ = new Newtonsoft.Json.Linq.JObject();
            // These keys are written unconditionally, so a null string becomes a JSON null rather
            // than a missing key.
            jOBJ.Add("versione", configuration.Versione);
            jOBJ.Add("modalitaportatile", configuration.ModalitaPortatile);
            jOBJ.Add("machineguid", configuration.MachineGuid);
            jOBJ.Add("idmacchina", configuration.IdMacchina);
            jOBJ.Add("millewin", configuration.Millewin);
            jOBJ.Add("mwgate", configuration.MwGate);
            jOBJ.Add("rgregole", configuration.RgRegole);
            jOBJ.Add("milleupdater", configuration.MilleUpdater);
            jOBJ.Add("norvatec", configuration.Norvatec);
            jOBJ.Add("regione", configuration.Regione);
            jOBJ.Add("milledss", configuration.Milledss);

            //Addresses
            if (configuration.Addresses != null && configuration.Addresses.Count > 0)
            {
                // A null or empty address list omits the "addresses" key entirely instead of
                // writing an empty array.
                Newtonsoft.Json.Linq.JArray arraylayers = new Newtonsoft.Json.Linq.JArray();
                foreach (string ad in configuration.Addresses)
                {
                    arraylayers.Add(ad);
                }
                jOBJ.Add("addresses", arraylayers);
            }

            //Versioni
            if (configuration.Versioni != null && configuration.Versioni.Count > 0)
            {
                // Each Versione becomes an object with "key" and "value", keeping the list's
                // order.
                Newtonsoft.Json.Linq.JArray arrayversions = new Newtonsoft.Json.Linq.JArray();
                foreach (Versione versione in configuration.Versioni)
                {
                    Newtonsoft.Json.Linq.JObject layer = new Newtonsoft.Json.Linq.JObject();
                    layer.Add("key", versione.Key);
                    layer.Add("value", versione.Value);
                    arrayversions.Add(layer);
                }
                jOBJ.Add("versioni", arrayversions);
            }

            //Database
            if(configuration.Database!=null)
            {
                // The returned payload carries the connection string unmasked; only the logged
                // copy hides it.
                Newtonsoft.Json.Linq.JObject database = new Newtonsoft.Json.Linq.JObject();
                database.Add("tipo", configuration.Database.Tipo);
                database.Add("connection", configuration.Database.Connection);
                database.Add("versione", configuration.Database.Versione);
                jOBJ.Add("database", database);
            }

            //Users
            if (configuration.Users != null && configuration.Users.Count > 0)
            {
                Newtonsoft.Json.Linq.JArray arrayusers = new Newtonsoft.Json.Linq.JArray();
                foreach (UtenteMw user in configuration.Users)
                {
                    // Users without a CodiceFiscale are dropped; if every user is dropped, "users"
                    // is still written as an empty array, because the array is added after the
                    // loop.
                    if (string.IsNullOrEmpty(user.CodiceFiscale))
                    {
                        //skip
                        continue;
                    }
                    Newtonsoft.Json.Linq.JObject useritem = new Newtonsoft.Json.Linq.JObject();
                    useritem.Add("codicefiscale", user.CodiceFiscale);
                    useritem.Add("userid", user.Userid);
                    useritem.Add("tipo", user.Tipo);

                    if (user.Progetti != null && user.Progetti.Count > 0)
                    {
                        Newtonsoft.Json.Linq.JArray arrayprogetti = new Newtonsoft.Json.Linq.JArray();
                        foreach (Progetto item in user.Progetti)
                        {
                            Newtonsoft.Json.Linq.JObject progetto = new Newtonsoft.Json.Linq.JObject();
                            progetto.Add("codice", item.Codice);
                            progetto.Add("descrizione", item.Descrizione);
                            // Only the date part is sent, in yyyy-MM-dd form, so any time of day
                            // is lost.
                            progetto.Add("datascadenza", item.DataScadenza.ToString("yyyy-MM-dd"));

                            arrayprogetti.Add(progetto);
                        }
                        useritem.Add("progetti", arrayprogetti);
                    }

                    if (user.Properties != null && user.Properties.Count > 0)
                    {
                        // User properties become one JSON object keyed by property name, unlike
                        // the top-level properties below, which use an array of key/value objects.
                        Newtonsoft.Json.Linq.JObject layer = new Newtonsoft.Json.Linq.JObject();
                        foreach (string key in user.Properties.Keys)
                        {
                            layer.Add(new Newtonsoft.Json.Linq.JProperty(key, user.Properties[key]));
                        }
                        useritem.Add("properties", layer);
                    }
                    arrayusers.Add(useritem);
                }
                jOBJ.Add("users", arrayusers);
            }

            //UltimoUtente
            if (configuration.UltimoUtente != null)
            {
                // The last user is written with its three identity fields only; its projects and
                // properties are not included.
                Newtonsoft.Json.Linq.JObject ultimoutente = new Newtonsoft.Json.Linq.JObject();
                ultimoutente.Add("codicefiscale", configuration.UltimoUtente.CodiceFiscale);
                ultimoutente.Add("userid", configuration.UltimoUtente.Userid);
                ultimoutente.Add("tipo", configuration.UltimoUtente.Tipo);
                jOBJ.Add("ultimoutente", ultimoutente);
            }



            //Properties
            if (configuration.Properties != null && configuration.Properties.Count > 0)
            {
                // Top-level properties are sent as an array of key/value objects, in the order the
                // dictionary enumerates its keys.
                Newtonsoft.Json.Linq.JArray arraylayers = new Newtonsoft.Json.Linq.JArray();
                foreach (string key in configuration.Properties.Keys)
                {
                    Newtonsoft.Json.Linq.JObject layer = new Newtonsoft.Json.Linq.JObject();
                    layer.Add("key", key);
                    layer.Add("value", configuration.Properties[key]);
                    arraylayers.Add(layer);
                }
              

                jOBJ.Add("properties", arraylayers);
            }



           
            // The payload string is captured before any masking, so the returned text always holds
            // the real values.
            String res = jOBJ.ToString();
            // Masking is applied to a deep copy, leaving jOBJ itself untouched.
            Newtonsoft.Json.Linq.JObject logged = (Newtonsoft.Json.Linq.JObject)jOBJ.DeepClone();
            // The as-cast yields null when no database block was written, and masking is then
            // skipped.
            Newtonsoft.Json.Linq.JObject loggedDatabase = logged["database"] as Newtonsoft.Json.Linq.JObject;
            // Only a connection value that is present is replaced: a block such as
            // {"connection":"Server=x;..."} is logged as {"connection":"***"}, while res keeps the
            // full string.
            if (loggedDatabase != null && loggedDatabase["connection"] != null)
                loggedDatabase["connection"] = "***";
            Logger.Info("CONFIGURAZIONE SERIALIZZATA ED INVIATA AL SERVER: " + Environment.NewLine + logged.ToString());
            return res;
        }
    }
}
