using System.Xml.Serialization;
using System.IO;

namespace Elvetia.Scheduler
{
    public class SchedulerDatabaseDAO
    {
        private XmlSerializer serializer;

        public SchedulerDatabaseDAO()
        {
            // The serializer is built once for each DAO and reused for every load and write.
            this.serializer = new XmlSerializer(typeof(SchedulerDatabase));
        }

        /// <summary>
        /// Carica e istanzia tutto il database XML dai dati sulla persistenza.
        /// </summary>
        /// <param name="fileName">Il file XML da leggere.</param>
        /// <returns>SchedulerDatabase contente l'XML caricato.</returns>
        public SchedulerDatabase LoadDatabase(string fileName)
        {
            // The file is read with File.ReadAllText's default encoding detection and must contain
            // a SchedulerDatabase root in the namespace declared on the class.
            string text = File.ReadAllText(fileName);
            return this.LoadFromString(text);
        }

        /// <summary>
        /// Carica e istanzia tutto il database XML dalla stringa di testo passata come argomento.
        /// </summary>
        /// <param name="data">La stringa di XML.</param>
        /// <returns>SchedulerDatabase contente l'XML caricato.</returns>
        public SchedulerDatabase LoadFromString(string data)
        {
            using (StringReader textReader = new StringReader(data)) {
                // Malformed XML or a wrong root makes Deserialize throw InvalidOperationException,
                // which is not caught here.
                return (SchedulerDatabase)this.serializer.Deserialize(textReader);
            }
        }

        /// <summary>
        /// Scrive tutto il database su un file XML.
        /// </summary>
        /// <param name="fileName">Il file XML da scrivere.</param>
        /// <param name="data">Oggetto SchedulerDatabase contenente il database da scrivere.</param>
        public void WriteToFile(string fileName, SchedulerDatabase data)
        {
            // The file is overwritten in full; if serialization fails, nothing is written, because
            // the text is built first.
            File.WriteAllText(fileName, this.WriteToString(data));
        }

        /// <summary>
        /// Scrive tutto il database all'interno di una stringa XML.
        /// </summary>
        /// <param name="data">Oggetto SchedulerDatabase contenente il database da scrivere.</param>
        public string WriteToString(SchedulerDatabase data)
        {
            using (StringWriter stream = new StringWriter()) {
                this.serializer.Serialize(stream, data);
                // StringWriter produces UTF-16, so the XML declaration says utf-16 even though
                // WriteAllText saves the file as UTF-8.
                return stream.ToString();
            }
        }
    }
}
