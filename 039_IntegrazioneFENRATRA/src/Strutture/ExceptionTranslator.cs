/*
 * Turns service error text into a message for the user. A known FENRATRA code found anywhere in
 * the text is replaced by a fixed Italian message. Any other text is returned unchanged, and null
 * or blank text gives an empty string.
 */
using System;
using System.Linq;

namespace IntegrazioneFENRATRA.Strutture
{
    public static class ExceptionTranslator
    {
        public static string GetText(string excText)
        {
            string ret = "";

            if (string.IsNullOrWhiteSpace(excText))
            {
                return ret;
            }

            string exemsg = excText;

            // Codes are tested in this order with Contains, so the first match wins. A text naming
            // both FENRATRA-002 and FENRATRA-005 yields Operatore non configurato.
            if (excText.Contains("FENRATRA-001"))
            {
                exemsg = "Credenziali non corrette";
            }
            else if (excText.Contains("FENRATRA-002"))
            {
                exemsg = "Operatore non configurato";
            }
            else if (excText.Contains("FENRATRA-003"))
            {
                exemsg = "Il codice fiscale non può essere nullo";
            }
            else if (excText.Contains("FENRATRA-004"))
            {
                exemsg = "Il libretto sanitario non può essere nullo";
            }
            else if (excText.Contains("FENRATRA-005"))
            {
                exemsg = "Paziente non trovato";
            }
            else
            {
                exemsg = excText;
            }

            ret = exemsg;
            return ret;
        }
    }
}
