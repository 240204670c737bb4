/*
 * Converts one consent XML node into a Consenso for the regional variant that CDA2Creator selects.
 * It overrides GetConsenso from the CDA2Consenso base. It reads two child values through
 * lookup-keyed XPath queries and sets the active flag from the second. It then maps the first
 * value through three known codes to an output code and description.
 */
using System.Xml;


using HL7SDK.Cda;

namespace Elvetia
{
    internal class CDA2ConsensoLazio : CDA2Consenso
    {
        /// <summary>
        /// Restituisce i dati del consenso
        /// </summary>
        /// <param name="nodeConsenso"></param>
        /// <returns></returns>
        internal override Consenso GetConsenso(XmlNode nodeConsenso)
        {
            Consenso consenso = new Consenso();

            string codice = Utility.ValueNull(nodeConsenso.SelectSingleNode(ConstantStrings.StringLookup.VSb8aYHvXo(880051124 << 5 ^ -1903140172)));
            string attivo = Utility.ValueNull(nodeConsenso.SelectSingleNode(ConstantStrings.StringLookup.VSb8aYHvXo(1228986055 ^ -229499912 ^ -1156392611)));

            // DaInviare starts true and is cleared only in the final else, so it stays true
            // exactly when codice matches one of the three known codes.
            consenso.DaInviare = true;
            // Attiva depends only on the second value, so it is set even when the code is not
            // recognised.
            consenso.Attiva = (attivo == ConstantStrings.StringLookup.VSb8aYHvXo(399692728 >> 4 ^ 24979337));

            if (codice == ConstantStrings.StringLookup.VSb8aYHvXo(783037604 << 5 ^ -712605450))
            {
                consenso.Codice = ConstantStrings.StringLookup.VSb8aYHvXo(-1646012687 ^ -1646017995);
                consenso.Descrizione = ConstantStrings.StringLookup.VSb8aYHvXo(-524848283 ^ -524851287);
            }
            else if (codice == ConstantStrings.StringLookup.VSb8aYHvXo(-1571269935 >> 4 ^ -98201155))
            {
                consenso.Codice = ConstantStrings.StringLookup.VSb8aYHvXo(-67700595 ^ -67703313);
                consenso.Descrizione = ConstantStrings.StringLookup.VSb8aYHvXo(-1646012687 ^ -1646017637);
            }
            else if (codice == ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(24617483 - 1536130061) ^ -1511509676))
            {
                consenso.Codice = ConstantStrings.StringLookup.VSb8aYHvXo(1982329780 ^ 1982326194);
                consenso.Descrizione = ConstantStrings.StringLookup.VSb8aYHvXo(-1571269935 >> 4 ^ -98200797);
            }
            else
            {
                // For an unrecognised code, Codice and Descrizione are never assigned and the
                // consent is only flagged as not to be sent; a Consenso object is still returned,
                // never null.
                consenso.DaInviare = false;
            }

            return consenso;
        }
    }
}
