using System;
using System.IO;
using Beans;
using Inail;
using Xunit;

namespace Certificates.Tests
{
    public class InailTests
    {
        [Fact]
        public void SavedCertificateImportsBackWithItsPrognosisAndAdmission()
        {
            var cert = new Inail_CertificatoMedico();
            cert.Lavoratore.Anagrafica.Cognome = "Gialli";
            cert.Lavoratore.Anagrafica.Sesso = FMType.M;
            cert.DatiCertificato.TipoCertificato = PCDType.C;
            cert.DatiCertificato.Prognosi = new PrognosiNormale { DataInizioPrognosi = new DateTime(2026, 3, 2), DataFinePrognosi = new DateTime(2026, 3, 9) };
            cert.DatiCertificato.Ricovero = new StrutturaRicovero("Ospedale Civile");
            string file = Path.Combine(Path.GetTempPath(), "inail_" + Guid.NewGuid().ToString("N") + ".xml");
            new XMLparser("2.0").GetXML(cert).Save(file);

            var back = new XMLparser("2.0").Deserialize(file)[0];

            Assert.Equal("Gialli", back.Lavoratore.Anagrafica.Cognome);
            Assert.Equal(PCDType.C, back.DatiCertificato.TipoCertificato);
            Assert.Equal(new DateTime(2026, 3, 9), ((PrognosiNormale)back.DatiCertificato.Prognosi).DataFinePrognosi);
            Assert.Equal("Ospedale Civile", back.DatiCertificato.Ricovero.GetValue());
            File.Delete(file);
        }
    }
}
