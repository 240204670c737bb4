using System;
using System.Collections.Generic;
using Beans;
using LACN;
using Xunit;

namespace Certificates.Tests
{
    public class FlussiTests
    {
        [Fact]
        public void The106FlowCarriesTheDoctorAndEachPatientsVisits()
        {
            var user = new ACNUser(new User { CodiceRegionale = "1234", CodiceFiscale = "BNCNNA70A41H501X" });
            var assistito = new Assistito59Bis { CodiceFiscale = "RSSMRA80A01H501U", Cognome = "Rossi", Nome = "Mario", Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso.M };
            assistito.Visite.Add(new Visita { DataEffettuazione = new DateTime(2026, 3, 2), Tipologia = Tipologia.PrimoAccesso });

            var doc = new XmlManager106().CreateXml(user, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), new List<Assistito59Bis> { assistito });

            Assert.Equal("001234", doc.SelectSingleNode("/records/medico/codiceRegionaleMedico").InnerText);
            Assert.Equal("20260301", doc.SelectSingleNode("/records/periodo/dataInizio").InnerText);
            Assert.Equal("01", doc.SelectSingleNode("//accesso/tipologia").InnerText);
            Assert.Equal("20260302", doc.SelectSingleNode("//accesso/data").InnerText);
        }
    }
}
