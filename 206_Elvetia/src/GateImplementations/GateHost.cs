/*
 * Declares an internal gate that adds no members of its own, so all of its behaviour comes from
 * PrescriptionGateBase; because the class lists IDisposable but declares nothing, the base class
 * must supply the members that interface needs.
 */
namespace GateImplementations
{
    using Beans;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Elvetia.NORVATEC.Gate;
    using GateCore;
    using Utility;

    /// <summary>
    /// These StyleCop suppressions only silence analyzer warnings and have no effect at run time.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1645:DocumentationSummaryMustBeginWithStandardText", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1400:AccessModifierMustBeDeclared", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1027:TabsMustNotBeUsed", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:CSharp.ReadabilityRules", Justification = "Reviewed. Suppression is OK here.")]
    internal class GateHost : GateCore.PrescriptionGateBase, IGate, IDisposable
    {
    }
}
