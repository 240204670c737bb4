using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using IllnessCertificate;
using INPSCertificatiServer;
using Xunit;

namespace Certificates.Tests
{
    public class MedicalCertificateTests
    {
        private static readonly X509Certificate2 ServiceCert =
            new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "INPSCertificati.cer"));

        private static IllnessCertificateData Certificato()
        {
            var data = new IllnessCertificateData();
            data.Medico.Cognome = "Bianchi"; data.Medico.Nome = "Anna"; data.Medico.CodiceFiscale = "BNCNNA70A41H501X"; data.Medico.PinCode = "1234";
            data.Medico.CodiceRegione = "120"; data.Medico.CodiceAsl = "101";
            data.Lavoratore.Cognome = "Rossi"; data.Lavoratore.Nome = "Mario"; data.Lavoratore.CodiceFiscale = "RSSMRA80A01H501U";
            data.Lavoratore.ComuneNascita = "Roma"; data.Lavoratore.DataNascita = new DateTime(1980, 1, 1);
            data.Residenza.Via = "Via Appia 12"; data.Residenza.Comune = "Roma"; data.Residenza.Provincia = "RM"; data.Residenza.Cap = "00100";
            data.DataRilascio = DateTime.Today; data.DataInizio = DateTime.Today; data.DataFine = DateTime.Today.AddDays(3);
            data.CodiceDiagnosi = "487.1"; data.NoteDiagnosi = "influenza";
            data.TipoCertificato = TipoCertificato.Inizio; data.TipoVisita = TipoVisita.Ambulatoriale; data.Ruolo = Ruolo.SSN;
            return data;
        }

        [Fact]
        public void SendListAndCancelACertificate()
        {
            using (var stub = new INPSCertificatiStub("http://127.0.0.1:18093/"))
            {
                var mc = new MedicalCertificate("120");
                var data = mc.InvioCertificatoMalattia(ServiceCert, false, null, "medico01", "pwd", null, null, null, stub.BaseUrl, Certificato(), null);
                Assert.False(string.IsNullOrEmpty(data.Receipt.IdCertificato));
                Assert.Equal("medico01", stub.LastUser);

                var lista = mc.ListaCertificatiMalattia(ServiceCert, false, null, stub.BaseUrl, "medico01", "pwd", false, null, null, null,
                    data.Medico, "RSSMRA80A01H501U", DateTime.Today, DateTime.Today, null);
                Assert.Contains(lista, c => c.Receipt.IdCertificato == data.Receipt.IdCertificato);

                mc.AnnullaCertificatoMalattia(ServiceCert, false, null, "medico01", "pwd", null, null, null, stub.BaseUrl, data, null);
                Assert.Equal("A" + data.Receipt.IdCertificato, data.Receipt.IdAnnullamento);
            }
        }

        [Fact]
        public void ACertificateSentWithoutReachabilityIsReprinted()
        {
            using (var stub = new INPSCertificatiStub("http://127.0.0.1:18095/"))
            {
                var mc = new MedicalCertificate("120");
                var data = mc.InvioCertificatoMalattia(ServiceCert, false, null, "medico01", "pwd", null, null, null, stub.BaseUrl, Certificato(), null);

                var copia = mc.RistampaCertificatoMalattia(ServiceCert, stub.BaseUrl, "medico01", "pwd", false, null, null, null,
                    data.Medico, "RSSMRA80A01H501U", data.Receipt.IdCertificato, null);
                Assert.Equal("RSSMRA80A01H501U", copia.Lavoratore.CodiceFiscale);
            }
        }

        [Fact]
        public void TheServiceErrorsBecomeAnIllnessCertificateException()
        {
            using (var stub = new INPSCertificatiStub("http://127.0.0.1:18094/"))
            {
                var data = Certificato();
                data.Receipt = new Receipt { IdCertificato = "999999999" };
                var ex = Assert.Throws<IllnessCertificateException>(() =>
                    new MedicalCertificate("120").AnnullaCertificatoMalattia(ServiceCert, false, null, "medico01", "pwd", null, null, null, stub.BaseUrl, data, null));
                Assert.Contains("[Errore 301]", ex.Message);
            }
        }
    }
}
