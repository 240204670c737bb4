using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using CommonUtils.Utils;
using PatientServer.Core;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Exceptions;
using RemoteServicesCommons.Exceptions.ErrorMappers;
using RemoteServicesCommons.Exceptions.Filters;
using Xunit;

namespace RemoteServices.Tests
{
    public class PatientServerTests
    {
        [Fact]
        public void CoreFactory_GivesEachCountyItsRegionsCore()
        {
            Assert.IsType<MELSARIXCore>(CoreFactory.GetCoreInstance("140"));
            Assert.Same(CoreFactory.GetCoreInstance("140"), CoreFactory.GetCoreInstance("140"));
            Assert.IsType<BRINORIACore>(CoreFactory.GetCoreInstance("020"));
            Assert.Equal("MELSARIX", CoreFactory.GetCode("190"));
            var ex = Assert.Throws<Exception>(() => CoreFactory.GetCoreInstance("999"));
            Assert.Contains("999", ex.Message);
        }

        [Fact]
        public void ErrorMappers_AreRegisteredByCoreFactoryUnderTheRegionCodes()
        {
            CoreFactory.GetCode("020");
            var brinoria = ErrorMapperFactory.GetErrorMapperInstance("020");
            Assert.Equal("040000", brinoria.GetErrorCode("xyz", "servizio non disponibile"));
            Assert.Equal("servizio non disponibile", brinoria.GetErrorMessage("xyz", "servizio non disponibile"));
            Assert.Equal(RemoteServiceCodeType.ERRORS, brinoria.GetErrorType("xyz", "servizio non disponibile"));
            Assert.Equal("020000", ErrorMapperFactory.GetErrorMapperInstance("150").GetErrorCode("xyz", ""));
            Assert.Throws<InvalidParameterException>(() => ErrorMapperFactory.GetErrorMapperInstance("090"));
        }

        [Fact]
        public void ServiceInfo_IdentifiesThePatientByMpiIn020AndByFiscalCodeElsewhere()
        {
            var patient = new Patient { Mpi = "M1", FiscalCode = "RSSNNA80E41A326X" };
            Assert.Equal("M1", ServiceInfoManagerFactory.getInstance(new Practitioner { CountyCode = "020" }, patient).GetIdentifier());
            Assert.Equal("RSSNNA80E41A326X", ServiceInfoManagerFactory.getInstance(new Practitioner { CountyCode = "140" }, patient).GetIdentifier());
            Assert.Equal("99992", Assert.Throws<Exception>(() => ServiceInfoManagerFactory.getInstance("020", new Patient()).CheckIdentifier()).Message);
            Assert.Equal("99993", Assert.Throws<Exception>(() => ServiceInfoManagerFactory.getInstance(new Practitioner())).Message);
        }

        [Fact]
        public void ServiceInfo_RefusesCredentialsThatTheirTypesCheckRejects()
        {
            var credentials = new Credentials { Credentialtype = "MELSARIX", Username = "mrossi", Password = "segreta" };
            var check = ServiceInfoManagerFactory.getInstance(new Practitioner { CountyCode = "140", Credentials = credentials });
            Assert.Throws<InvalidParameterException>(() => check.CheckCredentials());
            credentials.Pincode = "1234";
            check.CheckCredentials();
        }

        [Fact]
        public void ExceptionFilter_AnswersBadRequestWithTheRemoteServiceCode()
        {
            var context = new HttpActionExecutedContext(new HttpActionContext { ControllerContext = new HttpControllerContext { Request = new HttpRequestMessage() } },
                new InvalidParameterException("CodiceFiscale", "PAT"));
            var ex = Assert.Throws<HttpResponseException>(() => new RemoteServiceExceptionFilterAttribute().OnException(context));
            Assert.Equal(HttpStatusCode.BadRequest, ex.Response.StatusCode);
            Assert.Equal("{\"code\":\"INVALID_PARAMETER\",\"message\":\"Invalid parameter: CodiceFiscale\",\"level\":0}", ex.Response.Content.ReadAsStringAsync().Result);
        }
    }
}
