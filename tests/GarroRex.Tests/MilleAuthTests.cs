using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Beans.Commons;
using DAO.Millewin;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using MilleAuth;
using Microsoft.Win32;
using SsoServer;
using Xunit;
using static MilleAuth.Auth2FConstants;

namespace GarroRex.Tests
{
    /// <summary>
    /// MilleAuth's jobs as the gate client (137) and DogeCom (202) call them, for Veneto against the
    /// DOGE stand-in (SAML assertion, MFA request that mails the OTP) and for EVRALIA against the SSO one.
    /// </summary>
    public class MilleAuthTests
    {
        private const string Region = "050", Asl = "501", Doctor = "RSSMRA70A01L736X";
        private const string Doge = "http://127.0.0.1:8097/";

        static MilleAuthTests()
        {
            // The identity provider's settings and files as GarroRexTests sets them (same stand-in).
            RuntimeHelpers.RunClassConstructor(typeof(GarroRexTests).TypeHandle);
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"NORVATEC\DOGE");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "_GetOTP_aut.tmp"), "00");
            var pm = ManagerProxy.getInstance().PropertiesManager;
            pm.setResourceForRegion("mw_gate", "AUTH_2F_lista_servizi_attivi", Region, "demat_ssn|demat_fascia_c");
            pm.setResourceForRegion("mw_gate", "AUTH_2F_attiva_ALL", Region, "yes");
            pm.setResourceForRegion("mw_gate", "AUTH_2F_VENETO_endpoint", Region, Doge + "mfaapplicativo/richiesta");
            // The host database's DSN (DogeCom's silent login looks the user up there).
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=milleauth_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\milleauth_tests"))
                foreach (var v in new[] { "Servername=127.0.0.1", "Port=5432", "Database=millewin", "Username=millewin", "Password=millewin" })
                    dsn.SetValue(v.Split('=')[0], v.Split('=')[1]);
        }

        private static MghtAuth2F GateAuth()
        {
            var auth = new MghtAuth2F();
            auth.setCredenzialiPerDemat(new Credentials { Username = "medico", Password = "segreta", Pincode = "1234", CodiceFiscaleIntestatario = Doctor });
            auth.setRegionalParams(new Dictionary<string, string> { { "codice_asl_pre_accorpamento", Asl } });
            return auth;
        }

        private static Dictionary<string, QueueParameter> Row(string service, string ssn) =>
            ("<parameters><parameter name=\"Servizio\">" + service + "</parameter><parameter name=\"ConcessoSsn\">" + ssn + "</parameter></parameters>").DecodeParameters();

        // Job 1: the row's service and the region's settings decide whether a second factor is asked.
        [Fact]
        public void SecondFactor_IsAskedPerServiceAndRegion()
        {
            var auth = GateAuth();
            Assert.Equal(Auth2FService.DEMAT_SSN_INVIO, auth.GetAuth2FService(Row("SATPE", "true")));
            Assert.Equal(Auth2FService.DEMAT_FASCIA_C_CANCELLAZIONE, auth.GetAuth2FService(Row("SAASPE", "false")));
            Assert.Equal("yes", auth.IsAuth2FActive("VENETO", Auth2FService.DEMAT_SSN_INVIO, Region));
            Assert.Null(auth.IsAuth2FActive("VENETO", "GetMyPatients", Region));
            Assert.Equal("no", auth.IsAuth2FActive("VENETO", Auth2FService.DEMAT_FASCIA_C_INVIO, "150"));
        }

        // Jobs 2, 3 and 5 (gate host): the region mails the OTP, the user is asked for it, the entered
        // code becomes the session token and the next request gets it back.
        [Fact]
        public void GateHost_HasTheOtpMailed_AndTheEnteredCodeIsTheSessionId()
        {
            var auth = GateAuth();
            var user = new Beans.User { CodiceFiscale = Doctor, CodiceRegione = Region, CodiceAsl = Asl };
            auth.PutSessionParams(auth.GetAuthKeyPerAuth2F("VENETO", "DEMAT_SSN_INVIO", Doctor), string.Empty);

            Assert.Equal(string.Empty, auth.GetAuth2F("VENETO", Auth2FService.DEMAT_SSN_INVIO, user, out string error));
            Assert.Equal(AUTH_2F_USERDATA_REQUEST + ":" + auth.GetMessage("VENETO", "DEMAT_SSN_INVIO", Auth2FMessageType.GET_OTP, Region), error);

            string token = auth.createToken("482910", Doctor, Region, out error, out Auth2FService service, out string project);
            Assert.Equal(string.Empty, error);
            auth.PutSessionParams(auth.GetAuthKeyPerAuth2F(project, service.ToString(), Doctor), token);
            Assert.Equal("482910", auth.GetAuth2F(project, service, user, out _));
        }

        // Job 4 (DogeCom, batch): without a second factor for the service the assertion is issued at once.
        [Fact]
        public void SilentSamlAssertion_IsIssuedForTheUser()
        {
            var token = MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("GetMyPatients", Doge + "pazienti", "GetMyPatients",
                new Credentials { Username = "medico", Password = "segreta" }, Doctor, Doctor, null, Region, Asl);
            Assert.Contains(Doctor, token.Assertion);
            Assert.Contains("GetMyPatients", token.Assertion);
        }

        // Job 3 (EVRALIA): the project's account token is renewed silently from the refresh token the host keeps.
        [Fact]
        public void EvraliaToken_IsRenewedFromTheRefreshToken()
        {
            var pm = ManagerProxy.getInstance().PropertiesManager;
            using (var sso = new SsoServerStub("http://127.0.0.1:18104/"))
            using (var account = new SSOAccountManager("30333841"))
            {
                pm.setResourceForNation(string.Empty, ManagerProxy.SSO_URL_REWRITE_RESOURCE, sso.BaseUrl + "sso");
                account.CreateUserAccount("Mario", Doctor, "Rossi", "Segreta1", "evralia@example.org", null);
                account.GetAccessTokenByUserAndPwd("evralia@example.org", "Segreta1", SSOAccountManager.CachingMode.None, out string refresh);
                string token = null, kept = refresh;
                var user = new Beans.User { CodiceFiscale = Doctor, IdMw = new Beans.IdMwUser("30333841") };

                Assert.True(new MwinAuth2F().GetAuthToken2F_EVRALIA("EVRALIA", "DEMAT_SSN_INVIO", user, out string error, out _, ref token, ref refresh), error);
                Assert.True(Utility.GenericUtils.IsValidJwt(token));
                Assert.NotEqual(kept, refresh);
                pm.setResourceForNation(string.Empty, ManagerProxy.SSO_URL_REWRITE_RESOURCE, string.Empty);
            }
        }

        // Job 5: a rejected session id marks the stored token invalid so the gate asks again.
        [Fact]
        public void RejectedSessionId_InvalidatesTheStoredToken()
        {
            var auth = GateAuth();
            Assert.True(auth.VerifyNotValidAuth2F("FE006 Codice OTP scaduto o non valido", "VENETO", Auth2FService.DEMAT_SSN_INVIO, Region, Doctor));
            Assert.Equal(AUTH_2F_TOKEN_FAILURE, auth.GetSessionParams(auth.GetAuthKeyPerAuth2F("VENETO", "DEMAT_SSN_INVIO", Doctor), Doctor));
            Assert.False(auth.VerifyNotValidAuth2F("ricetta già annullata", "VENETO", Auth2FService.DEMAT_SSN_INVIO, Region, Doctor));
        }
    }
}
