/*
 * Keeps one barcode per printer in a local Jet database through BarcodeDao and advances it. A
 * barcode has 15 characters: 3 + 2 prefix characters, a 7-digit date part, a 2-digit counter and a
 * check digit. GetBarcode returns the stored value and saves the next one, while ReadBarcode only
 * reads. A counter of "00", or any length other than 15, marks the sequence as finished.
 */
using System;

namespace Barcode.Client
{
    public class BarcodeManager
    {
        /// <summary>
        /// Records failures before they are rethrown as BarcodeException code -1.
        /// </summary>
        private static log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(BarcodeManager));

        private const string NOME_DB_PREDEFINITO = "barcode.mdb";

        public string Nome{set; get;}

        public string Path { set; get; }

        /// <summary>
        /// Drops everything up to each backslash in turn, leaving the last segment:
        /// "\\\\srv\\Label1" becomes "Label1". A null name throws.
        /// </summary>
        private string RimuoviPercorso(string nomeStampante)
        {
            int indice = nomeStampante.IndexOf("\\");
            if (indice >= 0)
            {
                nomeStampante = nomeStampante.Substring(indice + 1);
                nomeStampante = RimuoviPercorso(nomeStampante);
            }
            return nomeStampante;
        }

        /// <summary>
        /// Uses Nome, or barcode.mdb when Nome is empty, joins it to Path when Path is set, and
        /// wraps the result in the data source prefix and suffix.
        /// </summary>
        private string DB_STRING
        {
            get
            {
                string sPath = string.IsNullOrEmpty(this.Nome) ? NOME_DB_PREDEFINITO : this.Nome;
                sPath = string.IsNullOrEmpty(this.Path) ? sPath : System.IO.Path.Combine(this.Path, sPath);

                return Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.DATASOURCE + sPath + Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.DATASOURCEEND;
            }
        }

        /// <summary>
        /// Fails early: any error while checking the database becomes a BarcodeException with code
        /// -5, so no instance exists without a usable database.
        /// </summary>
        public BarcodeManager(string nome, string path)
        {
            //
            // Costruttore
            //
            this.Nome = nome;
            this.Path = path;

            try
            {
                using (BarcodeDao dao = new BarcodeDao(Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.DB_DRIVER_JET, DB_STRING))
                {
                    dao.CheckDb();
                }
            }
            catch (Exception e)
            {
                throw new BarcodeException(-5, e.Message);
            }
        }

        /// <summary>
        /// Validation runs outside the try, so its code -2 reaches the caller unchanged; database
        /// errors become code -1.
        /// </summary>
        public void SetBarcode(string nomeStampante, string barcode, bool ordineinverso)
        {
            //
            // Metodo per la registrazione dei barcode
            //

            nomeStampante = this.RimuoviPercorso(nomeStampante);

            // Verifjca dati in ingresso
            VerificaCampi(nomeStampante, barcode);

            try
            {
                using (BarcodeDao dao = new BarcodeDao(Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.DB_DRIVER_JET, DB_STRING))
                {
                    Barcode bcToInsert = new Barcode();
                    bcToInsert.Stampante = nomeStampante;
                    bcToInsert.Valore = barcode;
                    bcToInsert.OrdineInverso = ordineinverso;

                    dao.InsertBarcode(bcToInsert);
                }
            }
            catch (Exception e)
            {
                m_log.Error(e.Message);
                throw new BarcodeException(-1, e.Message);
            }
        }

        #region Metodi Privati di supporto

        /// <summary>
        /// Only barcodes of exactly 15 characters are accepted, so the 14-character value that
        /// AdvanceBarcodeValue produces at the end of a run is rejected here.
        /// </summary>
        private void VerificaCampi(string nomestampante, string bc)
        {
            if (string.IsNullOrEmpty(nomestampante))
                throw new BarcodeException(-2, "Parametro stampante nullo.");

            if (string.IsNullOrEmpty(bc))
                throw new BarcodeException(-2, "Parametro barcode nullo.");

            if (bc.Length != 15)
                throw new BarcodeException(-2, "Barcode non valido.");
        }

        /// <summary>
        /// Returns null when the printer has no record, and a value of sixteen zeros when the
        /// stored value is finished; in that case nothing is written.
        /// </summary>
        public Barcode GetBarcode(string nomeStampante)
        {
            nomeStampante = this.RimuoviPercorso(nomeStampante);

            try
            {
                using (BarcodeDao dao = new BarcodeDao(Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.DB_DRIVER_JET, DB_STRING))
                {


                    // restituisco il barcode
                    Barcode bc = dao.GetBarcode(nomeStampante);
                    if (bc == null)
                    {
                        return null;
                    }

                    string barcodeDaRestituire = bc.Valore;

                    if (ControllaProgressivoBarcode(bc.Valore))
                    {
                        bc.Valore = "0000000000000000";
                        return bc;
                    }

                    // Calcolo il nuovo barcode e lo metto nel db
                    bc.Valore = this.AdvanceBarcodeValue(bc.Valore, bc.OrdineInverso);

                    // The advanced value is written first and the original is then put back, so
                    // the caller gets the current barcode while the database holds the next one.
                    dao.InsertBarcode(bc);

                    bc.Valore = barcodeDaRestituire;

                    return bc;
                }
            }
            catch (Exception e)
            {
                m_log.Error(e.Message);
                throw new BarcodeException(-1, e.Message);
            }
        }

        #region FirstClick v2.4.0


        /// <summary>
        /// Reads without advancing; a finished value is returned as an empty string instead of
        /// zeros.
        /// </summary>
        public Barcode ReadBarcode(string nomeStampante)
        {
            nomeStampante = this.RimuoviPercorso(nomeStampante);

            try
            {
                using (BarcodeDao dao = new BarcodeDao(Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.DB_DRIVER_JET, DB_STRING))
                {

                    // restituisco il barcode
                    Barcode bc = dao.GetBarcode(nomeStampante);
                    if (bc == null)
                    {
                        return null;
                    }

                    if (ControllaProgressivoBarcode(bc.Valore))
                    {
                        bc.Valore = "";
                        return bc;
                    }

                    return bc;
                }
            }
            catch (Exception e)
            {
                m_log.Error(e.Message);
                throw new BarcodeException(-1, e.Message);
            }
        }

        #endregion


        #region GnP v.2.5.0

        /// <summary>
        /// Steps the counter by one, downward in reverse order, and recomputes the check digit.
        /// Input shorter than 14 characters throws.
        /// </summary>
        internal string AdvanceBarcodeValue(string numinvio, bool ordineInverso)
        {
            string sBarcode = numinvio.Substring(0, 3);
            string codiceBarcode = numinvio.Substring(3, 2);
            string dataString = numinvio.Substring(5, 7);
            string progressivo = numinvio.Substring(12, 2);

            int nProgressivo = Convert.ToInt32(progressivo);

            // Forward stops after 99 and reverse after 00. Stepping from 99 or from 00 falls to
            // the else branch.
            if ((ordineInverso && nProgressivo > 0) || (!ordineInverso && nProgressivo < 99))
            {
                nProgressivo = ordineInverso ? nProgressivo - 1 : nProgressivo + 1;
                progressivo = nProgressivo.ToString("D2");

                string dataprogressivoString = dataString + progressivo;

                int somma = 0;
                for (int k = 0; k < dataprogressivoString.Length; k++)
                {
                    somma = somma + Convert.ToInt32(dataprogressivoString.Substring(k, 1));
                }

                // For example, "123451234567055" forward: the counter becomes 06, the digit sum of
                // "123456706" is 34, 34 % 9 = 7, and the result is "123451234567067".
                int chk = somma % 9;
                numinvio = sBarcode + codiceBarcode + dataString + progressivo + chk.ToString();
            }
            else //GnP
            {
                // At the end of the range the result is 14 characters with counter "00" and no
                // check digit, which ControllaProgressivoBarcode treats as finished.
                numinvio = sBarcode + codiceBarcode + dataString + "00";
            }

            return numinvio;
        }

        /// <summary>
        /// Returns true (finished) for null, empty, any length other than 15, or a counter of "00".
        /// </summary>
        private bool ControllaProgressivoBarcode(string input)
        {
            if (string.IsNullOrEmpty(input))
                return true;

            if (input.Length != 15)
                return true;

                    string progressivo_prossimo_barcode = input.Substring(12, 2);
            return "00".Equals(progressivo_prossimo_barcode);
        }

        #endregion
        #endregion
    }
}
