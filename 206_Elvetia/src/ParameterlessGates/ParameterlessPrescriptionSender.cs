/*
 * Defines a gate whose SendPrescription ignores both the caller's flag and the caller's extra
 * arguments, and always hands the row and parameters to the base implementation with fixed values.
 */
namespace ParameterlessGates
{
    using Beans;
    using Eu.Teltaza.MilleCommons.Beans;
    using System.Diagnostics.CodeAnalysis;
    using GateCore;
    using Utility;

    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1645:DocumentationSummaryMustBeginWithStandardText", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1400:AccessModifierMustBeDeclared", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1027:TabsMustNotBeUsed", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Reviewed. Suppression is OK here.")]
    internal class ParameterlessPrescriptionSender : GateCore.PrescriptionGateBase
    {
        /// <summary>
        /// The optional flag u and the params array are accepted only so the signature matches the
        /// override; neither reaches the base call.
        /// </summary>
        public override string SendPrescription(QueueRow e, ref GateParameters o, bool u = false, params string[] paramenters)
        {
            // The base always receives true and an empty array. The queue row and the
            // GateParameters, passed by reference, are the only inputs callers can change.
            return base.SendPrescription(e, ref o, true, System.Array.Empty<string>());
        }
    }
}
