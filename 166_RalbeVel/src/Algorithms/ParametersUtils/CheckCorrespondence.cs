/*
 * Matches keywords against a description stored in the parameter dictionary. OnDescriptionText
 * requires every keyword to appear, while OnDescriptionTextExcludingLastInList skips the final
 * list entry. BetweenQuestionNumberAndText compares that final entry with the question number
 * instead, and OnQuestionHavingMultipleTextAnswers accepts a question when any of several keyword
 * lists matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalbeVel.Algorithms.ParametersUtils
{
    public class CheckCorrespondence
    {
        /// <summary>
        /// Returns true only when the key is present and its text is non-empty and contains each
        /// keyword as a case-sensitive substring. An empty keyword list therefore matches any
        /// non-empty text, and a null value throws on ToString.
        /// </summary>
        public static bool OnDescriptionText(Dictionary<string, object> parameters, List<string> paroleChiave, string key_desc)
        {
            bool res = false;

            if(parameters.ContainsKey(key_desc))
            {
                if (!String.IsNullOrEmpty(parameters[key_desc].ToString()))
                {
                    string desc_input = parameters[key_desc].ToString();
                    bool ok = true;
                    foreach (var parolaChiave in paroleChiave)
                    {
                        if (!(desc_input.Contains(parolaChiave)))
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok)
                    {
                        return true;
                    }
                }
            }

            return res;
        }

        public static bool OnDescriptionTextExcludingLastInList(Dictionary<string, object> parameters, List<string> paroleChiave, string key_desc)
        {
            bool res = false;

            if (parameters.ContainsKey(key_desc))
            {
                if (!String.IsNullOrEmpty(parameters[key_desc].ToString()))
                {
                    string desc_input = parameters[key_desc].ToString();
                    bool ok = true;

                    // The loop stops one short of Count, so lists of zero or one entries check
                    // nothing and match any non-empty text.
                    for (int i = 0; i < paroleChiave.Count() - 1; i++)
                    {
                        if (!(desc_input.Contains(paroleChiave[i])))
                        {
                            ok = false;
                            break;
                        }
                    }

                    if (ok)
                    {
                        return true;
                    }
                }
            }
            return res;
        }

        public static bool BetweenQuestionNumberAndText(Dictionary<string, object> parameters, List<string> paroleChiave, string key_desc, int question_number)
        {

            if (OnDescriptionTextExcludingLastInList(parameters, paroleChiave, key_desc))
            {
                // The number is looked up by exact string equality against the whole list.
                // Example: the list {"dolore", "forte", "3"}, question 3 and the text "dolore
                // forte" give true.
                if (paroleChiave.Contains(question_number.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool OnQuestionHavingMultipleTextAnswers(Dictionary<string, object> parameters, List<List<string>> risposteMultiple, string key_desc, int question_number)
        {
            // An empty outer list yields false.
            return risposteMultiple.Any(paroleChiave =>
                BetweenQuestionNumberAndText(parameters, paroleChiave, key_desc, question_number)
            );
        }

    }
}
