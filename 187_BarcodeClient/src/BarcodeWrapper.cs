/*
 * Exposes barcode operations through a string-based call interface. FUNC turns the function name
 * into an RPC_BarcodeFunction and passes the serialized parameter string to a handler. The handler
 * unpacks a RGRegoleFuncProt envelope, calls a typed overload, writes the results back into the
 * same envelope and returns it serialized. Each typed overload builds a new BarcodeManager from
 * the current Name and Path, so both must be set before any call. The overloads store the message
 * of a BarcodeException in _lastError and clear it on success, and DammiLastError hands that
 * message back once.
 */
using System;
using Barcode;
using log4net;

namespace Barcode.Client
{
    public class BarcodeWrapper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(BarcodeWrapper));
        /// <summary>
        /// Holds the message of the latest BarcodeException raised in a typed overload; cleared by
        /// each successful overload and by DammiLastError.
        /// </summary>
        private string _lastError;
        private string _name;
        private string _path;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        #region COSTRUTTORI E DISTRUTTORI

        public void Dispose()
        {
        }

        public BarcodeWrapper()
        {
            // Starting empty means DammiLastError returns an empty string before any operation has
            // run.
            _lastError = "";
        }

        #endregion

        public string FUNC(string name, string param)
        {
            var retValue = string.Empty;
            // Parsing sits outside the try, so an unrecognised name throws to the caller instead
            // of being logged. A name that parses but matches none of the cases below returns an
            // empty string.
            var func = (RPC_BarcodeFunction)Enum.Parse(typeof(RPC_BarcodeFunction), name);
            try
            {
                switch (func)
                {
                    case RPC_BarcodeFunction.SetBarcode:
                        retValue = SetBarcode(param);
                        break;
                    case RPC_BarcodeFunction.DammiBarcode:
                        retValue = DammiBarcode(param);
                        break;
                    case RPC_BarcodeFunction.ReadBarcode:
                        retValue = ReadBarcode(param);
                        break;
                    case RPC_BarcodeFunction.DammiLastError:
                        retValue = DammiLastError();
                        break;
                }
            }
            catch (Exception e)
            {
                // If a handler throws, retValue keeps its empty value, and that empty value is
                // what gets logged and returned.
                log.Error(e);
            }

            log.Info("Function " + name + " ParamOut:" + retValue + "\n");
            return retValue;
        }

        /// <summary>
        /// Envelope slots by position: [0] region code, [1] order flag, [2] return code. After the
        /// call, the same three slots are overwritten with the region, the order flag found and the
        /// return code, and RetValue carries the barcode value. Any failure while unpacking or
        /// serializing is logged and yields an empty string.
        /// </summary>
        private string DammiBarcode(string param)
        {
            var retValue = string.Empty;
            var ordineInverso = false;
            try
            {
                using (var busta = RGRegoleFuncProt.Deserialize(param))
                {
                    var i = 0;
                    var region = Convert.ToString(busta.ParametersByRef[i++]);
                    Convert.ToBoolean(busta.ParametersByRef[i++]);
                    var retVal = Convert.ToInt32(busta.ParametersByRef[i++]);

                    retValue = DammiBarcode(region, out ordineInverso, out retVal);
                    busta.RetValue = retValue;
                    // The index is reset so the outputs land in slots 0 to 2, in the same order
                    // they were read.
                    i = 0;
                    busta.ParametersByRef[i++] = region;
                    busta.ParametersByRef[i++] = ordineInverso;
                    busta.ParametersByRef[i++] = retVal;
                    retValue = busta.Serialize();
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return retValue;
        }

        /// <summary>
        /// Uses the same envelope layout and write-back as the DammiBarcode handler, but routes to
        /// the ReadBarcode overload.
        /// </summary>
        private string ReadBarcode(string param)
        {
            var retValue = string.Empty;
            var ordineInverso = false;
            try
            {
                using (var busta = RGRegoleFuncProt.Deserialize(param))
                {
                    var i = 0;
                    var region = Convert.ToString(busta.ParametersByRef[i++]);
                    Convert.ToBoolean(busta.ParametersByRef[i++]); //flag ordineInverso (in ingresso); riceverà il valore presente
                    var retVal = Convert.ToInt32(busta.ParametersByRef[i++]); //return code

                    retValue = ReadBarcode(region, out ordineInverso, out retVal);
                    busta.RetValue = retValue;
                    i = 0;
                    busta.ParametersByRef[i++] = region;
                    busta.ParametersByRef[i++] = ordineInverso;
                    busta.ParametersByRef[i++] = retVal;
                    retValue = busta.Serialize();
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return retValue;
        }

        /// <summary>
        /// Asks the manager for the barcode of the given region code. A null result gives an empty
        /// value with ordineInverso false and still counts as success, with retVal 0.
        /// </summary>
        private string DammiBarcode(string codice, out bool ordineInverso, out int retVal)
        {
            var b = "";
            var ordine = false;
            try
            {
                var manager = new BarcodeManager(Name, Path);
                var bar = manager.GetBarcode(codice);
                if (bar != null)
                {
                    b = bar.Valore;
                    ordine = bar.OrdineInverso;
                }

                retVal = 0; //Allineamento dei return code...
                _lastError = "";
            }
            catch (BarcodeException e)
            {
                // A BarcodeException carries its own error code, which goes straight back to the
                // caller, and its message becomes the last error.
                log.Error(e);
                //Eccezioni di Business Logic
                retVal = e.ErrorCode;
                _lastError = e.Message;
            }
            catch (Exception e)
            {
                // -1000 marks any failure other than a BarcodeException; _lastError keeps whatever
                // value it had before.
                retVal = -1000;
                log.Error(e);

                //Tutte le eccezioni non gestite
            }

            // Assigned after the try so the out parameter is set on every path, including both
            // catches.
            ordineInverso = ordine;
            return b;
        }

        /// <summary>
        /// Mirrors the DammiBarcode overload but calls manager.ReadBarcode.
        /// </summary>
        private string ReadBarcode(string codice, out bool ordineInverso, out int retVal)
        {
            var b = "";
            var ordine = false;
            try
            {
                var manager = new BarcodeManager(Name, Path);
                var bar = manager.ReadBarcode(codice);
                if (bar != null)
                {
                    b = bar.Valore;
                    ordine = bar.OrdineInverso;
                }

                retVal = 0; //Allineamento dei return code...
                _lastError = "";
            }
            catch (BarcodeException e)
            {
                log.Error(e);
                //Eccezioni di Business Logic
                retVal = e.ErrorCode;
                _lastError = e.Message;
            }
            catch (Exception e)
            {
                retVal = -1000;
                log.Error(e);
                
                //Tutte le eccezioni non gestite
            }

            ordineInverso = ordine;
            return b;
        }

        /// <summary>
        /// Envelope slots: [0] barcode, [1] region, [2] order flag, [3] return code. Unlike the
        /// read handlers, no slot is written back; only RetValue is set, and it holds the integer
        /// return code rather than a string.
        /// </summary>
        private string SetBarcode(string param)
        {
            var retValue = string.Empty;
            try
            {
                using (var busta = RGRegoleFuncProt.Deserialize(param))
                {
                    var i = 0;
                    var parCodice = Convert.ToString(busta.ParametersByRef[i++]);
                    var parRegione = Convert.ToString(busta.ParametersByRef[i++]);
                    var parIfConsumed = Convert.ToBoolean(busta.ParametersByRef[i++]);
                    var retVal = Convert.ToInt32(busta.ParametersByRef[i++]);
        
                    SetBarcode(parCodice, parRegione, parIfConsumed, out retVal);
                    busta.RetValue = retVal;
                    retValue = busta.Serialize();
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return retValue;
        }

        /// <summary>
        /// Stores the barcode for the region together with its order flag. retVal is 0 on success,
        /// the exception's ErrorCode for a BarcodeException, and -1000 for anything else.
        /// </summary>
        private void SetBarcode(string codice, string regione, bool ordineInverso, out int retVal)
        {
            try
            {
                var manager = new BarcodeManager(Name, Path);
                manager.SetBarcode(codice, regione, ordineInverso);
                retVal = 0; //Allineamento dei return code...
                _lastError = "";
            }
            catch (BarcodeException e)
            {
                log.Error(e);
                //Eccezioni di Business Logic
                retVal = e.ErrorCode;
                _lastError = e.Message;
            }
            catch (Exception e)
            {
                retVal = -1000;
                log.Error(e);
                //Tutte le eccezioni non gestite
            }
        }

        /// <summary>
        /// Read-and-clear: a second call with no operation in between returns an empty string.
        /// </summary>
        public string DammiLastError()
        {
            var lastErr = _lastError;
            _lastError = "";
            return lastErr;
        }
    }
}
