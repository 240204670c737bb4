using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The members the OBDALIN gate (126, DEMAT_OBDALIN.dll) takes from the base.</summary>
    public abstract partial class DEMAT_BASE
    {
        /// <summary>A prescription the service refused is suspended to go out on paper ("red"); a region marks its own fields first.</summary>
        protected virtual void DoRedPrescription(GenesisType redPrescriptionGenesisType, string notifyMessage, string internalMessage)
        {
            Suspend(redPrescriptionGenesisType, notifyMessage);
        }

        /// <summary>The project's document of a prescription, for its reminder.</summary>
        protected virtual XmlDocument GetXmlExternalPrescriptionForMemo(string xmlMwPrescription, Type xslForExternalPrescription)
        {
            var doc = new XmlDocument();
            doc.LoadXml(MilleUtils.TransformXml(MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription), xslForExternalPrescription));
            return doc;
        }

        /// <summary>The state of a sent prescription; previewParameters carries the credentials and the NRE. A project without a view service answers empty.</summary>
        public virtual string DematVisualization(string previewParameters, X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat)
        {
            return string.Empty;
        }
    }
}
