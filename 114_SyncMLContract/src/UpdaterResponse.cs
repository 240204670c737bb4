/*
 * Extends OptionSync with a version and the IsUpgradeable and IsSilent flags.
 */
using System;

namespace SyncMLContract
{
    public class UpdaterResponse : OptionSync
    {

        public bool IsUpgradeable {get;set;}
        public string Version { get; set; }
        public bool IsSilent { get; set; }

        public OptionSync GenerateSyncOption()
        {
            // Returns this same instance, not a copy.
            return this;
        }

    }
}
