/*
 * Plain data holder pairing a version string with an upgradeable flag.
 */
using System;

namespace SyncMLContract
{
    public class DataBaseResponse
    {
        public string Version { get; set; }
        public bool IsUpgradeable { get; set; }
    }
}
