// Slot lookup and key-pair generation helpers that Sicurezza.SignWithBit4Opki_old calls as
// Dump.Helpers (missing from the repo; written on the Pkcs11Interop high-level API).
using System.Collections.Generic;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace Dump
{
    internal static class Helpers
    {
        /// <summary>First slot with a token present.</summary>
        internal static ISlot GetUsableSlot(IPkcs11Library pkcs11Library)
        {
            List<ISlot> slots = pkcs11Library.GetSlotList(SlotsType.WithTokenPresent);
            if (slots.Count == 0)
                throw new Pkcs11Exception("C_GetSlotList", CKR.CKR_TOKEN_NOT_PRESENT);
            return slots[0];
        }

        /// <summary>Generates a 2048-bit RSA key pair on the token for the session.</summary>
        internal static void GenerateKeyPair(ISession session, out IObjectHandle publicKeyHandle, out IObjectHandle privateKeyHandle)
        {
            var f = session.Factories.ObjectAttributeFactory;
            byte[] ckaId = session.GenerateRandom(20);
            var publicKeyAttributes = new List<IObjectAttribute>
            {
                f.Create(CKA.CKA_TOKEN, true), f.Create(CKA.CKA_PRIVATE, false), f.Create(CKA.CKA_ID, ckaId),
                f.Create(CKA.CKA_VERIFY, true), f.Create(CKA.CKA_MODULUS_BITS, 2048),
                f.Create(CKA.CKA_PUBLIC_EXPONENT, new byte[] { 0x01, 0x00, 0x01 })
            };
            var privateKeyAttributes = new List<IObjectAttribute>
            {
                f.Create(CKA.CKA_TOKEN, true), f.Create(CKA.CKA_PRIVATE, true), f.Create(CKA.CKA_ID, ckaId),
                f.Create(CKA.CKA_SENSITIVE, true), f.Create(CKA.CKA_SIGN, true)
            };
            IMechanism mechanism = session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS_KEY_PAIR_GEN);
            session.GenerateKeyPair(mechanism, publicKeyAttributes, privateKeyAttributes, out publicKeyHandle, out privateKeyHandle);
        }
    }
}
