/*
 * Builds the flow document for this class: a records root with one medico element that carries the
 * user's regional and fiscal codes, followed by one record per Ricovero, Visita and PPIP of each
 * Assistito59Bis. CreateXml drives the loop and delegates each record to BuildNode, which sets
 * codes from the item's runtime type and its enum fields. DecodeCodiceMwPpip supplies the PPIP
 * codes both to BuildNode and, through RequiredPpip, to the shared XmlManagerBase.CodiciPpip
 * helper.
 */
using System.Xml;
using System.Collections.Generic;
using Beans;
using System;

namespace LACN
{
    /// <summary>
    /// Classe per la creazione del tracciato 122
    /// </summary>
    public class XmlManager122 : IXmlManager
    {        
        // The PPIP codes this flow decodes
        public List<string> RequiredPpip()
        {
            // Hands the helper this class's own decoder and an empty string, the same value that
            // decoder returns when no code matches.
            return XmlManagerBase.CodiciPpip(DecodeCodiceMwPpip, "");
        }

        public XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
        {
            XmlDocument doc = new XmlDocument();
            // Everything else is added under a single medico child of this records root.
            doc.LoadXml("<records />");

            XmlElement medico = doc.CreateElement("medico");
            doc.DocumentElement.AppendChild(medico);

            XmlElement codiceRegionale = doc.CreateElement("codiceregionalemedico");
            // Keeps the rightmost six characters after prefixing six zeros. For example, "987"
            // becomes "000000987" and then "000987", a code longer than six such as "1234567"
            // becomes "234567", and null yields "000000".
            string codiceRegionaleLeft6 = "000000" + User.CodiceRegionale;
            codiceRegionaleLeft6 = codiceRegionaleLeft6.Substring(codiceRegionaleLeft6.Length - 6);
            codiceRegionale.InnerText = codiceRegionaleLeft6;
            medico.AppendChild(codiceRegionale);

            XmlElement codiceFiscale = doc.CreateElement("codicefiscalemedico");
            codiceFiscale.InnerText = User.CodiceFiscale;
            medico.AppendChild(codiceFiscale);

            XmlNode nodo;
            // Each Assistito59Bis contributes its Ricoveri first, then Visite, then Ppips, so the
            // record order mirrors the input lists. A null list throws NullReferenceException.
            foreach (Assistito59Bis assistito in Assistiti)
            {

                foreach (Ricovero ricovero in assistito.Ricoveri)
                {
                    nodo = BuildNode(assistito, ricovero, doc);
                    medico.AppendChild(nodo);

                }
                foreach (Visita visita in assistito.Visite)
                {
                    nodo = BuildNode(assistito, visita, doc);
                    medico.AppendChild(nodo);
                }

                foreach (PPIP ppip in assistito.Ppips)
                {
                    nodo = BuildNode(assistito, ppip, doc);
                    medico.AppendChild(nodo);

                }
            }


            return doc;


        }

        /// <summary>
        /// Creates a record with codicefiscaleassistito, datanascitaassistito, data, tipo, codice
        /// and tiporicovero in that fixed order. Every child is appended even when it carries no
        /// text.
        /// </summary>
        private XmlNode BuildNode(Assistito59Bis Assistito, Visita Visita, XmlDocument Doc)
        {
            XmlElement record = Doc.CreateElement("record");            

            XmlElement codiceFiscaleAssistito = Doc.CreateElement("codicefiscaleassistito");
            codiceFiscaleAssistito.InnerText = Assistito.CodiceFiscale;
            record.AppendChild(codiceFiscaleAssistito);

            XmlElement DataNascitaAssistito = Doc.CreateElement("datanascitaassistito");
            // A missing birth date still produces an empty datanascitaassistito element, and dates
            // are written in yyyyMMdd form with no separators.
            if (Assistito.DataNascita != null)
                DataNascitaAssistito.InnerText = Assistito.DataNascita.Value.ToString("yyyyMMdd");
            record.AppendChild(DataNascitaAssistito);

            XmlElement data = Doc.CreateElement("data");
            data.InnerText = Visita.DataEffettuazione.ToString("yyyyMMdd");
            record.AppendChild(data);

            XmlElement tipo=Doc.CreateElement("tipo");
            // The subclass checks must come first. Because the parameter is typed Visita, the
            // final check succeeds for any non-null item, and testing it earlier would label
            // Ricovero and PPIP records "02".
            if(Visita is Ricovero)
              tipo.InnerText="01";  
            else if(Visita is PPIP)
              tipo.InnerText="03";             
            else if(Visita is Visita)
              tipo.InnerText="02";            

            record.AppendChild(tipo);

            XmlElement codice = Doc.CreateElement("codice");
    
            // When the enum value has no matching case, codice is appended with no text.
            if(Visita is Ricovero)
                switch (((Ricovero)Visita).TipoDiagnosi)
                {
                    case TipoDiagnosi.Principale: codice.InnerText = "002"; break;
                    case TipoDiagnosi.Prima: codice.InnerText = "001"; break;
                    case TipoDiagnosi.Seconda: codice.InnerText = "003"; break;
                }
            else if(Visita is PPIP)
                codice.InnerText = DecodeCodiceMwPpip(((PPIP)Visita).Codice);
            else if(Visita is Visita)
                switch (((Visita)Visita).Tipologia)
                {
                    // Tipologia values map to codes out of sequence, since DomiciliareAssenza
                    // writes "006" while PresUfficioAssenza writes "005".
                    case Tipologia.Domiciliare: codice.InnerText = "001"; break;
                    case Tipologia.PresUfficio: codice.InnerText = "002"; break;
                    case Tipologia.DomiciliareSAMC: codice.InnerText = "003"; break;
                    case Tipologia.PresUfficioScelta: codice.InnerText = "004"; break;
                    case Tipologia.DomiciliareAssenza: codice.InnerText = "006"; break;
                    case Tipologia.PresUfficioAssenza: codice.InnerText = "005"; break;
                }
                        
                // This executes for every record regardless of branch, despite its indentation
                // under the else-if.
                record.AppendChild(codice);

                XmlElement tiporicovero = Doc.CreateElement("tiporicovero");
                // Programmato and DiUrgenza both map to "S". Records other than Ricovero get a
                // single space instead of an empty element.
                if (Visita is Ricovero)
                    switch (((Ricovero)Visita).Tipo)
                    {
                        case TipoRicovero.PrimaradUrgenza: tiporicovero.InnerText = "P"; break;
                        case TipoRicovero.Programmato: tiporicovero.InnerText = "S"; break;
                        case TipoRicovero.DiUrgenza: tiporicovero.InnerText = "S"; break;
                        case TipoRicovero.InUrgenza: tiporicovero.InnerText = "U"; break;
                    }
                else
                    tiporicovero.InnerText = " ";
                record.AppendChild(tiporicovero);

            return record;
        }


        /// <summary>
        /// Translates a seven-digit string into a three-digit code by exact ordinal match, and an
        /// unlisted value such as "0000010" or "0000014" returns "". Calling it with null throws
        /// NullReferenceException. Some outputs repeat: "0000018", "0000019", "0000020" and
        /// "0000162" all give "124".
        /// </summary>
        private string DecodeCodiceMwPpip(string Codice)
        {

            if (Codice.Equals("0000001")) return "001";
            if (Codice.Equals("0000002")) return "002";
            if (Codice.Equals("0000003")) return "003";
            if (Codice.Equals("0000004")) return "004";
            if (Codice.Equals("0000005")) return "005";
            if (Codice.Equals("0000006")) return "006";
            if (Codice.Equals("0000007")) return "007";
            if (Codice.Equals("0000008")) return "008";
            if (Codice.Equals("0000009")) return "009";
            if (Codice.Equals("0000011")) return "010";
            if (Codice.Equals("0000012")) return "011";
            if (Codice.Equals("0000013")) return "012";
            if (Codice.Equals("0000015")) return "013";
            if (Codice.Equals("0000016")) return "014";
            if (Codice.Equals("0000017")) return "015";
            if (Codice.Equals("0000018")) return "124";
            if (Codice.Equals("0000019")) return "124";
            if (Codice.Equals("0000020")) return "124";
            if (Codice.Equals("0000139")) return "051";
            if (Codice.Equals("0000140")) return "082";
            if (Codice.Equals("0000141")) return "083";
            if (Codice.Equals("0000142")) return "054";
            if (Codice.Equals("0000143")) return "057";
            if (Codice.Equals("0000144")) return "058";
            if (Codice.Equals("0000145")) return "059";
            if (Codice.Equals("0000146")) return "060";
            if (Codice.Equals("0000147")) return "061";
            if (Codice.Equals("0000148")) return "062";
            if (Codice.Equals("0000149")) return "063";
            if (Codice.Equals("0000150")) return "064";
            if (Codice.Equals("0000152")) return "065";
            if (Codice.Equals("0000153")) return "070";
            if (Codice.Equals("0000154")) return "123";
            if (Codice.Equals("0000157")) return "066";
            if (Codice.Equals("0000158")) return "067";
            if (Codice.Equals("0000159")) return "068";
            if (Codice.Equals("0000160")) return "055";
            if (Codice.Equals("0000161")) return "056";
            if (Codice.Equals("0000162")) return "124";
            if (Codice.Equals("0000163")) return "073";
            if (Codice.Equals("0000168")) return "109";
            if (Codice.Equals("0000172")) return "122";
            if (Codice.Equals("0000176")) return "110";
            if (Codice.Equals("0000178")) return "119";
            if (Codice.Equals("0000184")) return "084";
            if (Codice.Equals("0000185")) return "078";
            if (Codice.Equals("0000187")) return "079";
            if (Codice.Equals("0000188")) return "111";
            if (Codice.Equals("0000189")) return "077";
            if (Codice.Equals("0000190")) return "108";
            if (Codice.Equals("0000191")) return "072";
            if (Codice.Equals("0000192")) return "075";
            if (Codice.Equals("0000193")) return "074";
            if (Codice.Equals("0000194")) return "076";
                        
            // Any code not matched above ends here, and the empty string becomes the text of
            // codice.
            return "";
        }
    }
}
