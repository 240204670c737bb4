using System;
using System.Collections.Generic;
using Beans;
using Beans.Commons;
using Elvetia.Queue.Consumer;
using Xunit;
using QueueEntry = Elvetia.Queue.Consumer.Dao.QueueEntry;

namespace Queue.Tests
{
    public class QueueContractTests
    {
        [Fact]
        public void QueueParametersGoToXmlAndBackByName()
        {
            var xml = QueueUtils.EncodeParameters(new List<QueueParameter> { new QueueParameter("Nre", "1234"), new QueueParameter("Servizio", "SATPS") });
            var parameters = QueueUtils.DecodeParameters(xml);

            Assert.Equal("1234", QueueUtils.GetParametro(parameters, "Nre"));
            Assert.Equal("", QueueUtils.GetParametro(parameters, "Missing"));
            QueueUtils.AddParameter(parameters, "Nre", "99");
            Assert.Equal("99", QueueUtils.GetParametro(QueueUtils.DecodeParameters(QueueUtils.EncodeParameters(parameters)), "Nre"));
            Assert.Empty(QueueUtils.DecodeParameters("<not xml"));
        }

        [Fact]
        public void AQueueEntrySerializesToXmlAndBack()
        {
            var entry = new QueueEntry
            {
                Id = "e1", Data = "<a/>", Status = "N", Blob = new byte[] { 1, 2, 3 }, DateIns = new DateTime(2024, 5, 6, 7, 8, 9),
                UserIdMw = new IdMwUser("ABC1234"), ProjectName = "DOGE",
            };

            var copy = QueueEntry.DESERIALIZE(entry.SERIALIZE());

            Assert.Equal("e1", copy.Id);
            Assert.Equal("<a/>", copy.Data);
            Assert.Equal(new byte[] { 1, 2, 3 }, copy.Blob);
            Assert.Equal(entry.DateIns, copy.DateIns);
            Assert.Null(copy.DateSend);
            Assert.Null(copy.Response);
            Assert.Equal("ABC1234", copy.UserIdMw.IdStr);
        }
    }
}
