using Beans;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QueueConsumer
{
    class PluginDeployManager : IDisposable
    {
        private string _plugin_released_file = string.Empty;

        public PluginDeployManager()
        {
            // The released-plugin list is read from the application folder, not the working
            // directory.
            _plugin_released_file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin_released.json");
        }

        public List<PluginBase> GetPluginBaseList_All()
        {
            var _result = new List<PluginBase>();

            if (File.Exists(_plugin_released_file))
            {
                try
                {
                    // If the file holds the JSON literal null, an empty list is used. Malformed
                    // JSON throws; that exception is swallowed and an empty list is returned.
                    _result = JsonConvert.DeserializeObject<List<PluginBase>>(File.ReadAllText(_plugin_released_file)) ?? new List<PluginBase>();
                    _result = _result.OrderBy(o => o.Name).ToList();
                }
                catch{ }
            }

            // Never null: a missing or unreadable file yields an empty list.
            return _result;
        }

        public void Dispose()
        {
        }
    }
}
