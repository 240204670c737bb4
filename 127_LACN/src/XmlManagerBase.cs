/*
 * Builds the XML sent to the ASL. The root is a records element holding an empty MSH element, the
 * production timestamp, the extraction period, the combined region and ASL code, and a medico
 * element. Under medico there is one assistito per patient, holding that patient's admission
 * requests, visits and PPIP nodes, in that order. CreateXml drives the node helpers: each creates
 * elements on the XmlDocument passed in and returns its root for the caller to append. PPIP codes
 * go through a fixed table whose fallback comes from the derived class's CustomDecodePpip, and
 * RequiredPpip reuses that same table to list the codes it recognises.
 */
using System.Collections.Generic;
using System.Xml;
using Beans;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;
using System;

namespace LACN
{
    /// <summary>
    /// Contiene le funzioni di scrittura dell'xml, comuni alle 2 diverse forme di LA
    /// </summary>
    public abstract class XmlManagerBase : IXmlManager
    {
        #region IXmlManager Members
        // The PPIP codes this flow decodes
        public List<string> RequiredPpip()
        {
            // The fallback is computed once here, but DecodeCodiceMwPpip calls CustomDecodePpip
            // again for every code not in its table. A derived class must therefore return the
            // same value on every call, or unknown codes would be listed as known.
            return CodiciPpip(DecodeCodiceMwPpip, CustomDecodePpip());
        }

        /// <summary>
        /// The seven-digit Millewin PPIP codes a decoding table knows: those it decodes to something
        /// other than its fallback.
        /// </summary>
        internal static List<string> CodiciPpip(Func<string, string> decodifica, string nonDecodificato)
        {
            // Codes come out in ascending numeric order, and no code is duplicated even when
            // several map to the same output.
            List<string> codici = new List<string>();
            // The range 1 to 999 covers every key in the decoding table, whose highest is 0000194.
            // The code "0000000" is never tested.
            for (int i = 1; i < 1000; i++)
            {
                // The "0000000" format left-pads to seven digits, for example 17 becomes
                // "0000017". This matches the table keys exactly, since the table compares with
                // string Equals.
                string codice = i.ToString("0000000");
                // String inequality compares values. "0000001" decodes to "R101", which differs
                // from the fallback, so it is kept. "0000010" has no entry and returns the
                // fallback itself, so it is skipped.
                if (decodifica(codice) != nonDecodificato)
                {
                    codici.Add(codice);
                }
            }
            return codici;
        }

        /// <summary>
        /// Crea l'XML da trasmettere all'ASL
        /// </summary>
        public XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Starts from an empty records root. Every top-level element below is appended to it
            // in document order.
            xmlDoc.LoadXml("<records />");
            //创建数据传输报文头
            xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement("MSH"));

            XmlElement dataora = xmlDoc.CreateElement("dataoraproduzione");
            // Local time at the moment of building, in 24-hour form with seconds and no
            // separators, so two calls produce different values.
            dataora.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
            xmlDoc.DocumentElement.AppendChild(dataora);

            //创建时间段节点
            XmlElement tempo = xmlDoc.CreateElement("periodo");
            // The periodo element is attached before its children are filled. Appending later
            // children through the same reference still places them inside it.
            xmlDoc.DocumentElement.AppendChild(tempo);

            // Inizio estrazione periodo
            XmlElement da = xmlDoc.CreateElement("datainizio");
            da.InnerText = DataDa.ToString("yyyyMMdd");
            tempo.AppendChild(da);

            // Fine estrazione periodo
            XmlElement a = xmlDoc.CreateElement("datafine");
            a.InnerText = DataA.ToString("yyyyMMdd");
            tempo.AppendChild(a);

            // Gestione codice asl e codice regione
            XmlElement asl = xmlDoc.CreateElement("codiceasl");
            // Region code and ASL code are joined with no separator or padding. A null part
            // concatenates as an empty string.
            asl.InnerText = User.CodiceRegione + User.CodiceAsl;
            xmlDoc.DocumentElement.AppendChild(asl);


            //  CREAZIONE DATI MEDICO
            XmlElement medico = xmlDoc.CreateElement("medico");
            xmlDoc.DocumentElement.AppendChild(medico);
            // Codice Regionale ASL
            XmlElement codiceregionale = xmlDoc.CreateElement("codiceregionalemedico");
            // Prefixing six zeros and keeping the last six characters left-pads to six. "1234"
            // becomes "0000001234" and then "001234". A longer value is cut from the left:
            // "12345678" gives "345678". A null code gives "000000".
            string codregione = "000000" + User.CodiceRegionale;
            codregione = codregione.Substring(codregione.Length - 6);
            codiceregionale.InnerText = codregione;
            medico.AppendChild(codiceregionale);
            // Codice Fiscale
            XmlElement cf = xmlDoc.CreateElement("codicefiscalemedico");
            cf.InnerText = User.CodiceFiscale;
            medico.AppendChild(cf);
            // Cognome
            XmlElement cognome = xmlDoc.CreateElement("cognomemedico");
            cognome.InnerText = User.Cognome;
            medico.AppendChild(cognome);
            // Nome
            XmlElement nome = xmlDoc.CreateElement("nomemedico");
            nome.InnerText = User.Nome;
            medico.AppendChild(nome);

            //  CREAZIONE DATI ASSISTITO-PRESTAZIONI EFFETTUATE
            XmlElement pazienteNode;

            // Patient nodes are children of medico, not of the root. Each patient's records are
            // grouped under its own node: admission requests first, then visits, then PPIPs.
            foreach (Assistito59Bis paziente in Assistiti)
            {
                pazienteNode = CreaNodeAssistito(xmlDoc, paziente);
                medico.AppendChild(pazienteNode);

                foreach (Ricovero visita in paziente.Ricoveri)
                {
                    XmlNode visitaNode = CreaNodoRichiestaRicovero(visita, xmlDoc);
                    pazienteNode.AppendChild(visitaNode);
                }
                foreach (Visita visita in paziente.Visite)
                {
                    XmlNode visitaNode = CreaNodoVisita(visita, xmlDoc);
                    pazienteNode.AppendChild(visitaNode);
                }
                foreach (PPIP ppip in paziente.Ppips)
                {
                    XmlNode ppipNode = CreaNodoPpip(ppip, xmlDoc);
                    pazienteNode.AppendChild(ppipNode);
                }
            }
            return xmlDoc;
        }
        /// <summary>
        /// 创建病人就诊或接受服务记录节点
        /// </summary>
        public XmlElement CreaNodoVisita(Visita Visita, XmlDocument Doc)
        {
            // Builds one accesso element holding the visit's date and its type code.
            XmlElement prestazioneRoot = Doc.CreateElement("accesso");

            // Data
            XmlElement data = Doc.CreateElement("data");
            data.InnerText= Visita.DataEffettuazione.ToString("yyyyMMdd");
            prestazioneRoot.AppendChild(data);

            // Tipologia
            XmlElement tipo = Doc.CreateElement("tipologia");
            // Each Tipologia value handled here maps to a two-digit code. Any other value leaves
            // tipologia present but with no text.
            switch (Visita.Tipologia)
            {
                case Beans.Tipologia.Ambulatoriale:
                    tipo.InnerText = "02";
                    break;
                case Beans.Tipologia.PreDimissione:
                    tipo.InnerText = "03";
                    break;
                case Beans.Tipologia.Domicilio:
                    tipo.InnerText = "04";
                    break;
                case Beans.Tipologia.PS:
                    tipo.InnerText = "06";
                    break;
                case Beans.Tipologia.Ricovero:
                    tipo.InnerText = "05";
                    break;
                case Beans.Tipologia.Guardia://guardia medica.
                    tipo.InnerText = "01";
                    break;
            }
            prestazioneRoot.AppendChild(tipo);

            return prestazioneRoot;
        }
        public XmlElement CreaNodoRichiestaRicovero(Ricovero Ricovero, XmlDocument Doc)
        {
            // Builds one richiestaRicovero element holding the date, the admission type letter
            // and, when present, the reason.
            XmlElement prestazioneRoot = Doc.CreateElement("richiestaRicovero");

            // Data
            XmlElement data = Doc.CreateElement("data");
            data.InnerText = Ricovero.DataEffettuazione.ToString("yyyyMMdd");
            prestazioneRoot.AppendChild(data);

            // Tipologia
            XmlElement tipo = Doc.CreateElement("tipologia");
            // Maps the four admission types to single letters. Any other value leaves tipologia
            // with no text.
            switch (Ricovero.Tipo)
            {
                case Beans.TipoRicovero.Programmato:
                    tipo.InnerText = "P";
                    break;
                case Beans.TipoRicovero.Straordinario:
                    tipo.InnerText = "S";
                    break;
                case Beans.TipoRicovero.Day:
                    tipo.InnerText = "Y";
                    break;
                case Beans.TipoRicovero.DayAmbulatoriale:
                    tipo.InnerText = "U";
                    break;
            }
            prestazioneRoot.AppendChild(tipo);

            // With no reason, the motivo element is omitted altogether rather than written empty.
            if (Ricovero.Motivo != null)
            {
                XmlElement motivo = CreateNodeMotivo(Doc, Ricovero.Motivo);
                prestazioneRoot.AppendChild(motivo);
            }

            return prestazioneRoot;
        }
        private XmlElement CreateNodeMotivo(XmlDocument Doc, MotivoRicovero Motivo)
        {
            // Each child is written only when its value is neither null nor empty. A reason with
            // all three values blank still yields an empty motivo element.
            XmlElement motivo = Doc.CreateElement("motivo");
            if (!string.IsNullOrEmpty(Motivo.Ipotesi))
            {
                XmlElement ipotesi = Doc.CreateElement("ipotesi");
                ipotesi.InnerText = Motivo.Ipotesi;
                motivo.AppendChild(ipotesi);
            }
            if (!string.IsNullOrEmpty(Motivo.CodiceICPC2))
            {
                XmlElement icpc2 = Doc.CreateElement("codiceIcpc2");
                icpc2.InnerText = Motivo.CodiceICPC2;
                motivo.AppendChild(icpc2);
            }
            if (!string.IsNullOrEmpty(Motivo.CodiceICD9))
            {
                XmlElement icd9 = Doc.CreateElement("codiceIcd9");
                icd9.InnerText = Motivo.CodiceICD9;
                motivo.AppendChild(icd9);
            }
            return motivo;
        }

        private XmlElement CreaNodoPpip(PPIP Ppip, XmlDocument Doc)
        {
            // Builds one ppip element holding the date, the decoded type code and the description
            // as given.
            XmlElement ppipRoot = Doc.CreateElement("ppip");

            // Data
            XmlElement data = Doc.CreateElement("data");
            data.InnerText = Ppip.DataEffettuazione.ToString("yyyyMMdd");
            ppipRoot.AppendChild(data);

            // Tipologia
            XmlElement tipo = Doc.CreateElement("tipologia");
            // The Millewin code is sent through the translation table, so an unknown code gets the
            // derived class's fallback value.
            tipo.InnerText = DecodeCodiceMwPpip(Ppip.Codice);
            ppipRoot.AppendChild(tipo);

            XmlElement descr = Doc.CreateElement("descrizione");
            descr.InnerText = Ppip.Descrizione;
            ppipRoot.AppendChild(descr);

            return ppipRoot;
        }

        /// <summary>
        /// Looks up the code by exact string match. Codes 0000018, 0000019 and 0000020 all map to
        /// R116, while gaps such as 0000010 and 0000014 fall through to the fallback.
        /// </summary>
        private string DecodeCodiceMwPpip(string Codice)
        {
            // Riconoscibili
            if ("0000001".Equals(Codice)) { return "R101"; }
            else if ("0000002".Equals(Codice)) { return "R102"; }
            else if ("0000003".Equals(Codice)) { return "R103"; }
            else if ("0000004".Equals(Codice)) { return "R104"; }
            else if ("0000005".Equals(Codice)) { return "R105"; }
            else if ("0000006".Equals(Codice)) { return "R106"; }
            else if ("0000007".Equals(Codice)) { return "R107"; }
            else if ("0000008".Equals(Codice)) { return "R108"; }
            else if ("0000009".Equals(Codice)) { return "R109"; }
            else if ("0000011".Equals(Codice)) { return "R110"; }
            else if ("0000012".Equals(Codice)) { return "R111"; }
            else if ("0000013".Equals(Codice)) { return "R112"; }
            else if ("0000015".Equals(Codice)) { return "R113"; }
            else if ("0000016".Equals(Codice)) { return "R114"; }
            else if ("0000017".Equals(Codice)) { return "R115"; }
            else if ("0000018".Equals(Codice)) { return "R116"; }
            else if ("0000019".Equals(Codice)) { return "R116"; }
            else if ("0000020".Equals(Codice)) { return "R116"; }
            else if ("0000145".Equals(Codice)) { return "N009"; }
            else if ("0000146".Equals(Codice)) { return "N010"; }
            else if ("0000147".Equals(Codice)) { return "N011"; }
            else if ("0000148".Equals(Codice)) { return "N012"; }
            else if ("0000149".Equals(Codice)) { return "N013"; }
            else if ("0000150".Equals(Codice)) { return "N014"; }
            else if ("0000153".Equals(Codice)) { return "R040"; }
            else if ("0000154".Equals(Codice)) { return "R042"; }
            else if ("0000157".Equals(Codice)) { return "N017"; }
            else if ("0000158".Equals(Codice)) { return "N018"; }
            else if ("0000159".Equals(Codice)) { return "N019"; }
            else if ("0000160".Equals(Codice)) { return "N005"; }
            else if ("0000161".Equals(Codice)) { return "N006"; }
            else if ("0000162".Equals(Codice)) { return "R043"; }
            else if ("0000168".Equals(Codice)) { return "R028"; }
            else if ("0000172".Equals(Codice)) { return "R041"; }
            else if ("0000176".Equals(Codice)) { return "R029"; }
            else if ("0000178".Equals(Codice)) { return "R038"; }
            else if ("0000185".Equals(Codice)) { return "R031"; }
            else if ("0000187".Equals(Codice)) { return "R032"; }
            else if ("0000188".Equals(Codice)) { return "R030"; }
            else if ("0000189".Equals(Codice)) { return "R026"; }
            else if ("0000190".Equals(Codice)) { return "R027"; }
            else if ("0000191".Equals(Codice)) { return "R022"; }
            else if ("0000192".Equals(Codice)) { return "R023"; }
            else if ("0000193".Equals(Codice)) { return "R024"; }
            else if ("0000194".Equals(Codice)) { return "R025"; }
            
            // Every code the table does not match, including null, ends up here.
            return CustomDecodePpip();
        }

        /// <summary>
        /// Restituisce il custom node ppip; codice esterno
        /// </summary>
        protected abstract string CustomDecodePpip();

        /// <summary>
        /// Creazione del nodo assistito sotto l'xmldocument
        /// </summary>
        XmlElement CreaNodeAssistito(XmlDocument Doc, Assistito59Bis Assistito)
        {
            // Builds the assistito element holding the tax code, names, sex, birth date and
            // birthplace. Children are written in this fixed order.
            XmlElement recordRoot = Doc.CreateElement("assistito");


            // Codice fiscale
            XmlElement codicefiscale = Doc.CreateElement("codicefiscale");
            codicefiscale.InnerText = Assistito.CodiceFiscale;
            recordRoot.AppendChild(codicefiscale);

            // Cognome
            XmlElement cognome = Doc.CreateElement("cognome");
            cognome.InnerText = Assistito.Cognome;
            recordRoot.AppendChild(cognome);
            // Nome
            XmlElement nome = Doc.CreateElement("nome");
            nome.InnerText = Assistito.Nome;
            recordRoot.AppendChild(nome);
            // Sesso
            XmlElement sesso = Doc.CreateElement("sesso");
            // Only Maschio and Femmina set a value. Any other sex still appends sesso, but with no
            // text.
            if (Assistito.Sesso == Sesso.Maschio)
            {
                sesso.InnerText = "M";
            }
            if (Assistito.Sesso == Sesso.Femmina)
            {
                sesso.InnerText = "F";
            }
            recordRoot.AppendChild(sesso);
            // DataNascita
            XmlElement nascita = Doc.CreateElement("datanascita");
            // A missing birth date yields an empty datanascita element rather than omitting it.
            if (Assistito.DataNascita.HasValue)
            {
                nascita.InnerText = Assistito.DataNascita.Value.ToString("yyyyMMdd");
            }
            recordRoot.AppendChild(nascita);

            // The birthplace element is always appended, even when all three of its parts are
            // blank.
            XmlElement nodoComuneNascita = CreateNodeComuneNascita(Doc, Assistito);
            recordRoot.AppendChild(nodoComuneNascita);

            return recordRoot;
        }

        private XmlElement CreateNodeComuneNascita(XmlDocument Doc, Assistito59Bis Assistito)
        {
            // Each of name, cadastral code and ISTAT code becomes a child only when non-empty.
            XmlElement nodoComuneNascita = Doc.CreateElement("comuneNascita");

            if (!string.IsNullOrEmpty(Assistito.ComuneNascita))
            {
                // Comune di nascita
                XmlElement comuneNascita = Doc.CreateElement("nome");
                comuneNascita.InnerText = Assistito.ComuneNascita;
                nodoComuneNascita.AppendChild(comuneNascita);
            }
            if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceCatastale))
            {
                // Codice catastale del comune di nascita
                XmlElement comuneCatastaleNascita = Doc.CreateElement("codiceCatastale");
                comuneCatastaleNascita.InnerText = Assistito.ComuneNascitaCodiceCatastale;
                nodoComuneNascita.AppendChild(comuneCatastaleNascita);
            }
            if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceIstat))
            {
                // The ISTAT code is left-padded or cut to six characters, the same way as the
                // doctor's regional code. For example, "58091" becomes "058091".
                string istat = Assistito.ComuneNascitaCodiceIstat;
                istat = "000000" + istat;
                istat = istat.Substring(istat.Length - 6);
                XmlElement codiceIstatNascita = Doc.CreateElement("codiceIstat");
                codiceIstatNascita.InnerText = istat;
                nodoComuneNascita.AppendChild(codiceIstatNascita);
            }

            return nodoComuneNascita;
        }
        #endregion
    }
}
