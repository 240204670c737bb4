using System;
using System.Collections.Generic;
using System.IO;
using Beans;
using Newtonsoft.Json;

namespace QueueConsumer
{
    /// <summary>
    /// The postal codes shipped inside the program (embedded cap.json, a JSON list of Cap), moved
    /// into tab_cap on first start. The list itself is not in the repo: without it the list is empty.
    /// </summary>
    public class CapManagerLite : IDisposable
    {
        public List<Cap> GetCapList()
        {
            using (Stream stream = typeof(CapManagerLite).Assembly.GetManifestResourceStream("QueueConsumer.cap.json"))
            {
                if (stream == null)
                    return new List<Cap>();
                using (StreamReader reader = new StreamReader(stream))
                {
                    return JsonConvert.DeserializeObject<List<Cap>>(reader.ReadToEnd()) ?? new List<Cap>();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
