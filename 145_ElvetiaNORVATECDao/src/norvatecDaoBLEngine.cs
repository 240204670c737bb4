/*
 * Dispatches a request object to one of ten queue operations by the string in its FuncName, either
 * inline or through a delegate's asynchronous invocation. Each handler reads the JSON object held
 * in the request's first parameter and deserializes nested JSON strings from its keys. It then
 * makes one call on a queue DAO that is created and disposed for that request, and wraps the
 * result under a single key in a new JSON object. List and row results pass through
 * CompressedBase64String, while boolean and count results are returned as plain JSON text, so
 * callers must decode each function's reply accordingly.
 */
using System;
using System.Collections.Generic;
using Elvetia.NORVATEC.Contract;
using Utility;
using log4net;
using System.Data;

namespace Elvetia.NORVATEC.Dao
{
    public class norvatecDaoBLEngine
    {
        /// <summary>
        /// Its signature matches RouteFunction, so Route can run it through BeginInvoke.
        /// </summary>
        public delegate string AsyncCall(RGRegoleFuncProt message);

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(norvatecDaoBLEngine));

        ~norvatecDaoBLEngine()
        {

        }

        /// <summary>
        /// Returns the same object it was given. Only the synchronous branch writes RetValue.
        /// </summary>
        public RGRegoleFuncProt Route(RGRegoleFuncProt func)
        {
            if (func.AsynCall)
            {
                AsyncCall CallAsynct = new AsyncCall(RouteFunction);
                // The IAsyncResult is kept in a local and never waited on, so func is returned at
                // once and the routed result is not stored on it.
                IAsyncResult r = CallAsynct.BeginInvoke(func, null, null);
            }
            else
                func.RetValue = RouteFunction(func);

            return func;
        }

        /// <summary>
        /// An unrecognized FuncName is logged and yields an empty string, which in synchronous mode
        /// becomes RetValue.
        /// </summary>
        private string RouteFunction(RGRegoleFuncProt func)
        {
            string resultValue = string.Empty;
            logger.Debug("Ricevuto [" + func.FuncName + "] ");
            // The match is exact and case-sensitive, so "pushq" falls to the default branch.
            switch (func.FuncName)
            {
                case "PushQ":
                    resultValue = PushQ(func);
                    break;
                case "DiscardS":
                    resultValue = DiscardS(func);
                    break;
                case "DeleteSSS":
                    resultValue = DeleteSSS(func);
                    break;
                case "GetListBySenderBPMP":
                    resultValue = GetListBySenderBPMP(func);
                    break;
                case "GetListBLLSSII":
                    resultValue = GetListBLLSSII(func);
                    break;
                case "GetWaitingPrescriptionFromReceiverM":
                    resultValue = GetWaitingPrescriptionFromReceiverM(func);
                    break;
                case "GetWaitingPrescriptionListFromSecretaryPM":
                    resultValue = GetWaitingPrescriptionListFromSecretaryPM(func);
                    break;
                case "SelectSingleByFieldSSD":
                    resultValue = SelectSingleByFieldSSD(func);
                    break;
                case "FindByIdS":
                    resultValue = FindByIdS(func);
                    break;
                case "FindAllQueueRowLS":
                    resultValue = FindAllQueueRowLS(func);
                    break;
                default:
                    logger.Info("Ricevuta comando sconosciuto.");
                    break;
            }
            return resultValue;
        }

        /// <summary>
        /// Expects parameter 0 to be a string holding a JSON object; a cast or parse failure
        /// propagates to the caller of Route.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject _getParametes(RGRegoleFuncProt func, bool compressed = false)
        {
            string parameters = (string)func.GetParamByRef(0);
            // Only PushQ passes true; every other handler parses parameter 0 as plain JSON.
            if (compressed)
                parameters = parameters.UncompressedString();
            Newtonsoft.Json.Linq.JObject fields = Newtonsoft.Json.Linq.JObject.Parse(parameters);
            return fields;
        }

        #region RouteFunction
        private string PushQ(RGRegoleFuncProt func)
        {
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func, true);
            // The queueRow value is itself a JSON string, so the row is deserialized in a second
            // pass. The same nesting applies to every status, user and list value below.
            Model.QueueRow queueRow = Newtonsoft.Json.JsonConvert.DeserializeObject<Model.QueueRow>((string)fields["queueRow"]);
            // A new DAO is taken from the factory for each request and disposed as soon as the
            // single call returns.
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                queueRow = _qdao.Push(queueRow);
            }
            // The request JObject is replaced, so the reply holds only the result key and none of
            // the input keys.
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("queueRow", Newtonsoft.Json.JsonConvert.SerializeObject(queueRow));
            return fields.ToString().CompressedBase64String();

        }

        private string DiscardS(RGRegoleFuncProt func)
        {
            bool bRet = false;
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            string id = (string)fields["id"];
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                bRet = _qdao.Discard(id);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("bRet", bRet);
            // The reply is plain JSON such as {"bRet":true} and does not pass through
            // CompressedBase64String, unlike the row replies.
            return Newtonsoft.Json.JsonConvert.SerializeObject(fields);
        }

        private string DeleteSSS(RGRegoleFuncProt func)
        {
            bool bRet = false;
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            string prescription_id = (string)fields["prescription_id"];
            string patient_id = (string)fields["patient_id"];
            string note = (string)fields["note"];
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                bRet = _qdao.Delete(prescription_id, patient_id, note);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("bRet", bRet);
            return Newtonsoft.Json.JsonConvert.SerializeObject(fields);
        }

        private string GetListBySenderBPMP(RGRegoleFuncProt func)
        {
            List<Model.QueueRow> queueRows = new List<Model.QueueRow>();
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            // JObject keys are case-sensitive. A missing key makes the (bool) and (int) casts
            // throw, while (string) casts yield null, and that null then makes DeserializeObject
            // throw.
            bool Today = (bool)fields["Today"];
            Model.PrescriptionStatus status = Newtonsoft.Json.JsonConvert.DeserializeObject<Model.PrescriptionStatus>((string)fields["status"]);
            Beans.IdMwUser senderIdMw = Newtonsoft.Json.JsonConvert.DeserializeObject<Beans.IdMwUser>((string)fields["senderIdMw"]);
            string projectName = (string)fields["projectName"];
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                queueRows = _qdao.GetListBySender(Today, status, senderIdMw, projectName);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("queueRows", Newtonsoft.Json.JsonConvert.SerializeObject(queueRows));
            return fields.ToString().CompressedBase64String();
        }

        /// <summary>
        /// The caller's JSON must use the key spelling "mounthBefore" exactly, and status and
        /// receiverIdMw are JSON arrays carried as strings.
        /// </summary>
        private string GetListBLLSSII(RGRegoleFuncProt func)
        {
            List<Model.QueueRow> queueRows = new List<Model.QueueRow>();
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            bool Today = (bool)fields["Today"];
            List<Model.PrescriptionStatus> status = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Model.PrescriptionStatus>>((string)fields["status"]);
            List<Beans.IdMwUser> receiverIdMw = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Beans.IdMwUser>>((string)fields["receiverIdMw"]);
            string projectName = (string)fields["projectName"];
            string patient_id = (string)fields["patient_id"];
            int printedStatus = (int)fields["printedStatus"];
            int mounthBefore = (int)fields["mounthBefore"];
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                // This path always passes 0 as the last argument to GetList.
                queueRows = _qdao.GetList(Today, status, receiverIdMw, projectName, patient_id, printedStatus, mounthBefore, 0);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("queueRows", Newtonsoft.Json.JsonConvert.SerializeObject(queueRows));
            return fields.ToString().CompressedBase64String();

        }

        /// <summary>
        /// Replies with a bare count, for example {"iRet":3}, as plain JSON.
        /// </summary>
        private string GetWaitingPrescriptionFromReceiverM(RGRegoleFuncProt func)
        {
            int iRet = 0;
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            Beans.IdMwUser receiverIdMw = Newtonsoft.Json.JsonConvert.DeserializeObject<Beans.IdMwUser>((string)fields["receiverIdMw"]);
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                iRet = _qdao.GetWaitingPrescriptionFromReceiver(receiverIdMw);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("iRet", iRet);
            return Newtonsoft.Json.JsonConvert.SerializeObject(fields);
        }

        private string GetWaitingPrescriptionListFromSecretaryPM(RGRegoleFuncProt func)
        {
            List<Model.QueueRow> queueRows = new List<Model.QueueRow>();
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            Model.PrescriptionStatus status = Newtonsoft.Json.JsonConvert.DeserializeObject<Model.PrescriptionStatus>((string)fields["status"]);
            Beans.IdMwUser receiverIdMw = Newtonsoft.Json.JsonConvert.DeserializeObject<Beans.IdMwUser>((string)fields["receiverIdMw"]);
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                queueRows = _qdao.GetWaitingPrescriptionListFromSecretary(status, receiverIdMw);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("queueRows", Newtonsoft.Json.JsonConvert.SerializeObject(queueRows));
            return fields.ToString().CompressedBase64String();
        }

        /// <summary>
        /// Looks up one row by an arbitrary column name, value and type sent by the caller.
        /// </summary>
        private string SelectSingleByFieldSSD(RGRegoleFuncProt func)
        {
            Model.QueueRow queueRow = null;
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            string fieldName = (string)fields["fieldName"];
            string fieldValue = (string)fields["fieldValue"];
            // fieldType must itself be JSON for a DbType, for example "16" or "\"String\"", both
            // of which give DbType.String.
            DbType fieldType = Newtonsoft.Json.JsonConvert.DeserializeObject<DbType>((string)fields["fieldType"]);
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                queueRow = _qdao.SelectSingleByField(fieldName, fieldValue, fieldType);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            // When no row is found, SerializeObject(null) stores the string "null" under queueRow
            // rather than omitting the key.
            fields.Add("queueRow", Newtonsoft.Json.JsonConvert.SerializeObject(queueRow));
            return fields.ToString().CompressedBase64String();
        }

        private string FindByIdS(RGRegoleFuncProt func)
        {
            Model.QueueRow queueRow = null;
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            string id = (string)fields["id"];
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                queueRow = _qdao.FindById(id);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("queueRow", Newtonsoft.Json.JsonConvert.SerializeObject(queueRow));
            return fields.ToString().CompressedBase64String();
        }

        /// <summary>
        /// prescriptionList is a JSON array of ids carried as a string. The DAO's IList result is
        /// serialized as it is returned.
        /// </summary>
        private string FindAllQueueRowLS(RGRegoleFuncProt func)
        {
            IList<Model.QueueRow> queueRows = new List<Model.QueueRow>();
            Newtonsoft.Json.Linq.JObject fields = _getParametes(func);
            List<string> prescriptionList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>((string)fields["prescriptionList"]);
            string patientId = (string)fields["patientId"];
            using (IQueueDao _qdao = DaoFactory.getQueueDao())
            {
                queueRows = _qdao.FindAllQueueRow(prescriptionList, patientId);
            }
            fields = new Newtonsoft.Json.Linq.JObject();
            fields.Add("queueRows", Newtonsoft.Json.JsonConvert.SerializeObject(queueRows));
            return fields.ToString().CompressedBase64String();
        }        
        #endregion
    }
} // Elvetia.NORVATEC.Dao
