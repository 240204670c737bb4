/*
 * User id, role and source id that SubscribeRequest copies into its policy placeholders.
 */
using DK = It.Eim.Logging;
using System.Security;
using System.Data.OleDb;

namespace Eu.Teltaza.X1V1Gateway
{
    public class X1V1SubscriptionPolicy
    {
        public string UserId { get; set; }
        public string Role { get; set; }
        public string SourceId { get; set; }
    }
}
