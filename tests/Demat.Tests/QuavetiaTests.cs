using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Eu.Teltaza.MilleCommons.Contract;
using Xunit;

namespace Demat.Tests
{
    public class QuavetiaTests
    {
        // The gate as 137's client loads it (DEMAT_QUAVETIA.dll, the type 162 names) and starts it
        // for a session: the SOLE connector is started once, kept in the session, and the next
        // gate of the session takes it over with its own project.
        [Fact]
        public void Init_StartsSoleConnectorOncePerSession()
        {
            var session = new Dictionary<string, object>();
            var gate = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_QUAVETIA.dll")).GetType("Elvetia.NORVATEC.Gate.DEMAT_QUAVETIA");
            ((IDemat)Activator.CreateInstance(gate)).Init("QUAVETIA", session);
            var sole = (DRASARIO.DRASARIO)session["sessionSole"];

            ((IDemat)Activator.CreateInstance(gate)).Init("QUAVETIA_TEST", session);

            Assert.Same(sole, session["sessionSole"]);
            Assert.Equal("QUAVETIA_TEST", sole.ProjectId);
        }
    }
}
