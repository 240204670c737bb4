/*
 * Computes body mass index from string parameters and, in the extended form, also an ideal weight
 * range, a basal metabolism figure and an energy need; each call returns a Results object
 * serialized as indented JSON. Both public entry points share bmi, which parses and validates the
 * input into a private Valori holder and fills the Results. DoEsteso goes on only when bmi left
 * applicabile true. bmi asks Soglie_bmi for the overweight and obesity cutoffs: an age-banded
 * table under 18, fixed values from 18 up. Computed figures go to the risultati dictionary, which
 * is created on first use.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel
{
    public static class Bmi
    {
        /// <summary>
        /// Runs the plain BMI classification. found is always true here, while applicabile tells
        /// whether the input was usable.
        /// </summary>
        public static string Do(Dictionary<String, Object> parameters)
        {
            var results = new Results();
            var valori = new Valori();
            results.found = true;
            bmi(ref results, parameters, ref valori);
            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }
        /// <summary>
        /// Adds ideal weight and energy figures to the BMI result. They are computed only when bmi
        /// succeeded and the activity parameter is present and starts with a known letter.
        /// </summary>
        public static string DoEsteso(Dictionary<String, Object> parameters)
        {
            var results = new Results();
            var valori = new Valori();
            results.found = true;
            bmi(ref results, parameters, ref valori);
            if (results.applicabile)
            {
                double KCal_Giorno = 0;
                double metabolismo_basale = 0;
                double tot;
                double al;
                string attivita = string.Empty;
                object attivita_p;
                // A missing activity key skips every extra figure and lists the key in
                // dati_mancanti instead. A present entry must hold a string, or the cast below
                // throws.
                if (parameters.TryGetValue("accertamento.risultato.attività_fisica", out attivita_p))
                {
                    attivita = (string)parameters["accertamento.risultato.attività_fisica"];
                    // Ideal weight is 22 times the squared height in metres, rounded to a whole
                    // number; for 170 cm, 22 × 2.89 = 63.58 gives 64.
                    tot = Math.Round(22 * (valori.altezza / 100 * (valori.altezza / 100)), 0);
                    // The lower bound uses 18 and adds 1 after rounding, so 170 cm gives
                    // round(52.02) + 1 = 53.
                    al = Math.Round(18 * (valori.altezza / 100 * (valori.altezza / 100)), 0) + 1;
                    // The upper bound uses 26 and subtracts 1 after rounding, so 170 cm gives
                    // round(75.14) − 1 = 74.
                    double ah = Math.Round(26 * (valori.altezza / 100 * (valori.altezza / 100)), 0) - 1;
                    // Basal metabolism is linear in tot, the rounded ideal weight, with
                    // coefficients picked by age band and by sesso (F against anything else). A
                    // 25-year-old F at 170 cm gives 14.7 × 64 + 496 = 1436.8. Ages below 18 match
                    // no band and leave the value at 0; this includes the default 0 when
                    // eta_in_anni was empty.
                    if (valori.eta >= 18 && valori.eta <= 29)
                    {
                        if (valori.sesso.ToUpper() == "F")
                        {
                            double p = valori.peso;
                            metabolismo_basale = (14.7 * tot) + 496;
                        }
                        else
                        {
                            double p = valori.peso;
                            metabolismo_basale = (15.3 * tot) + 679;
                        }
                    }
                    else if (valori.eta >= 30 && valori.eta <= 59)
                    {
                        if (valori.sesso.ToUpper() == "F")
                        {
                            double p = valori.peso;
                            metabolismo_basale = ((8.7 * tot) + 829);
                        }
                        else
                        {
                            double p = valori.peso;
                            metabolismo_basale = ((11.6 * tot) + 879);
                        }
                    }
                    else if (valori.eta >= 60 && valori.eta <= 74)
                    {
                        if (valori.sesso.ToUpper() == "F")
                        {
                            double p = valori.peso;
                            metabolismo_basale = (9.2 * tot) + 688;
                        }
                        else
                        {
                            double p = valori.peso;
                            metabolismo_basale = (11.9 * tot) + 700;
                        }
                    }
                    else if (valori.eta > 74)
                    {
                        if (valori.sesso.ToUpper() == "F")
                        {
                            double p = valori.peso;
                            metabolismo_basale = (9.8 * tot) + 624;
                        }
                        else
                        {
                            double p = valori.peso;
                            metabolismo_basale = (8.4 * tot) + 819;
                        }
                    }
                    // The multiplier comes from the first letter of the activity text, with L and
                    // A sharing values, and from sesso M against anything else. StartsWith is
                    // case-sensitive, so a lowercase letter falls to the missing-data branch.
                    if (attivita.StartsWith("L") || attivita.StartsWith("A"))
                    {
                        if (valori.sesso.ToUpper() == "M")
                        {
                            KCal_Giorno = 1.55;
                        }
                        else
                        {
                            KCal_Giorno = 1.56;
                        }
                    }
                    else if (attivita.StartsWith("M"))
                    {
                        if (valori.sesso.ToUpper() == "M")
                        {
                            KCal_Giorno = 1.78;
                        }
                        else
                        {
                            KCal_Giorno = 1.64;
                        }
                    }
                    else if (attivita.StartsWith("P"))
                    {
                        if (valori.sesso.ToUpper() == "M")
                        {
                            KCal_Giorno = 2.10;
                        }
                        else
                        {
                            KCal_Giorno = 1.82;
                        }
                    }
                    else
                    {
                        // An unrecognised activity is reported the same way as a missing one.
                        // KCal_Giorno stays 0, so no figures are added.
                        if (results.dati_mancanti == null)
                        {
                            results.dati_mancanti = new List<string>();
                        }
                        results.dati_mancanti.Add("accertamento.risultato.attività_fisica");
                    }
                    if (KCal_Giorno > 0)
                    {
                        // Energy need is basal metabolism times the multiplier. Continuing the 170
                        // cm F example with an M activity: 1436.8 × 1.64 ≈ 2356.4.
                        var fabbisogno = metabolismo_basale * KCal_Giorno;

                        if (results.risultati == null)
                        {
                            results.risultati = new Dictionary<string, string>();
                        }
                        // These keys are new to the dictionary, since bmi adds only bmi and
                        // bmi_testo; Add would throw on a repeated key. Values are formatted with
                        // one decimal, so 53 becomes 53.0.
                        results.risultati.Add("peso_ideale_minimo_kg", String.Format("{0:0.0}", al));
                        results.risultati.Add("peso_ideale_kg", String.Format("{0:0.0}", tot));
                        results.risultati.Add("peso_ideale_massimo_kg", String.Format("{0:0.0}", ah));
                        results.risultati.Add("metabolismo_basale_larn_kj", String.Format("{0:0.0}", metabolismo_basale));
                        results.risultati.Add("fabbisogno_calorico_kj", String.Format("{0:0.0}", fabbisogno));
                    }
                }
                else
                {
                    if (results.dati_mancanti == null)
                    {
                        results.dati_mancanti = new List<string>();
                    }
                    results.dati_mancanti.Add("accertamento.risultato.attività_fisica");
                }
            }
            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }
        /// <summary>
        /// Holds the raw string inputs and their parsed numbers for one call. Each entry point
        /// makes a fresh instance and passes it to bmi by reference.
        /// </summary>
        private class Valori
        {
            public string peso_in_kg;
            public string altezza_in_cm;
            public string eta_in_anni;
            public string sesso;
            public double peso;
            public double altezza;
            /// <summary>
            /// eta is the whole age after truncation and drives the minimum-age check. eta_dec
            /// keeps the fraction and is used for the table lookup.
            /// </summary>
            public int eta;
            public double eta_dec;
        }

        /// <summary>
        /// Reads and validates the inputs, then classifies the BMI. The keys peso_in_kg,
        /// altezza_in_cm, eta_in_anni and sesso must all be present and hold strings, or the
        /// indexer or cast throws. Only the age may be empty without stopping the calculation.
        /// </summary>
        private static void bmi(ref Results results, Dictionary<string, Object> parameters, ref Valori valori)
        {
            // Reset here so that Soglie_bmi can append its reference text.
            results.riferimento_in_letteratura = "";
            valori.peso_in_kg = (String)parameters["peso_in_kg"];
            valori.altezza_in_cm = (String)parameters["altezza_in_cm"];
            valori.eta_in_anni = (String)parameters["eta_in_anni"];
            valori.sesso = (String)parameters["sesso"];
            // An empty weight or height returns at once with applicabile false, before any
            // parsing.
            if (String.IsNullOrEmpty(valori.peso_in_kg) || String.IsNullOrEmpty(valori.altezza_in_cm))
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Dati non validi";
                return;
            }
            // double.Parse uses the current culture's number format and throws on text it cannot
            // read.
            valori.peso = double.Parse(valori.peso_in_kg);
            valori.altezza = double.Parse(valori.altezza_in_cm);
            
            // Each failed check below sets applicabile false and appends its message with no
            // separator, so several failures read as one joined string.
            results.applicabile = true;
            if (valori.altezza < 19)
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Altezza non valida";
            }
            if (valori.peso < 4)
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Peso non valido";
            }
            // An empty age is accepted. eta and eta_dec then stay 0, which later selects the first
            // table row and the under-18 branch.
            if (!String.IsNullOrEmpty(valori.eta_in_anni))
            {
                // The cast truncates, so 2.9 becomes 2 and passes the minimum-age check while 1.9
                // becomes 1 and fails.
                valori.eta = (int)double.Parse(valori.eta_in_anni);
                valori.eta_dec = double.Parse(valori.eta_in_anni);
                if (valori.eta < 2)
                {
                    results.applicabile = false;
                    results.messaggioAnalitycs += "Età minima 2 anni";
                }
            }
            if (results.applicabile)
            {
                double soglia_obesita = 0;
                double soglia_sovrappeso = 0;
                double soglia_sottopeso;
                double soglia_sottopeso_grave;
                double incremento;
                // Only the two ref thresholds and the two underweight out values are used by the
                // classification below.
                Soglie_bmi(ref results, valori.sesso, valori.eta_dec, ref soglia_obesita, ref soglia_sovrappeso, out soglia_sottopeso, out soglia_sottopeso_grave, out incremento);
                // Height is in centimetres, so dividing its square by 10000 gives square metres.
                // 70 kg and 175 cm give 70 / 3.0625 ≈ 22.857, rounded to 22.9.
                results.risultato_numerico = Math.Round(valori.peso / (valori.altezza * valori.altezza / 10000), 1);
                results.risultato_informazione = String.Format("{0:0.0} ", results.risultato_numerico);
                string aggiunta = String.Empty;
                // Starts as out of range. Only the adult normal band sets it to false; the
                // overweight bands and the child normal/underweight band set it to an empty
                // string.
                results.risultato_fuori_norma = "true";
                // Adults are checked from the lowest band up, so each else-if only sees values
                // above the previous cutoff. With cutoffs 18, 20, 25 and 30, the 22.9 example
                // lands in Normopeso.
                if (valori.eta_dec >= 18)
                {
                    if (results.risultato_numerico < soglia_sottopeso_grave)
                    {
                        results.risultato_informazione += "Sottopeso **";
                        results.risultato_fuori_norma_dettaglio = "<<";
                    }
                    else if (results.risultato_numerico < soglia_sottopeso)
                    {
                        results.risultato_informazione += "Sottopeso";
                        results.risultato_fuori_norma_dettaglio = "<";
                    }
                    else if (results.risultato_numerico <= soglia_sovrappeso)
                    {
                        results.risultato_informazione += "Normopeso";
                        results.risultato_fuori_norma = "false";
                        results.risultato_fuori_norma_dettaglio = results.risultato_fuori_norma;
                    }
                    else if (results.risultato_numerico <= soglia_obesita)
                    {
                        results.risultato_informazione += "Sovrappeso";
                        results.risultato_fuori_norma = "";
                        results.risultato_fuori_norma_dettaglio = ">";
                    }
                    else if (results.risultato_numerico <= 35)
                    {
                        // The upper bounds 35 and 40 are inclusive, so exactly 35.0 is class 1 and
                        // exactly 40.0 is class 2.
                        results.risultato_informazione += "Obesità 1a cl"; //bmi>=30 e <35;";                       
                        results.risultato_fuori_norma_dettaglio = ">>";
                    }
                    else if (results.risultato_numerico <= 40)
                    {
                        results.risultato_informazione += "Obesità 2a cl"; //bmi>=35 e <40;";
                        results.risultato_fuori_norma_dettaglio = ">>";
                    }
                    else
                    {
                        results.risultato_informazione += "Obesità 3a cl"; //bmi>=40;";
                        results.risultato_fuori_norma_dettaglio = ">>";
                    }
                }
                else
                {
                    // Under 18 only the overweight and obesity cutoffs are used, with a strict
                    // greater-than, so a BMI equal to a cutoff stays in the lower band.
                    if (results.risultato_numerico > soglia_obesita)
                    {
                        results.risultato_informazione += "Obesità";
                        results.risultato_fuori_norma_dettaglio = ">>";
                    }
                    else if (results.risultato_numerico > soglia_sovrappeso)
                    {
                        results.risultato_informazione += "Sovrappeso";
                        results.risultato_fuori_norma = "";
                        results.risultato_fuori_norma_dettaglio = ">";
                    }
                    else
                    {
                        results.risultato_informazione += "Normo/sottopeso";
                        results.risultato_fuori_norma = "";
                        results.risultato_fuori_norma_dettaglio = "";
                    }
                    aggiunta = " - Cole,2000";
                }
                // Both cutoffs are appended with one decimal. The adult example reads 22.9
                // Normopeso (s>25.0 o>30.0 ); under 18 the literature suffix appears inside the
                // parentheses.
                results.risultato_informazione += String.Format(" (s>{0:0.0} o>{1:0.0} {2})",
                    soglia_sovrappeso, soglia_obesita, aggiunta);

                if (results.risultati == null)
                {
                    results.risultati = new Dictionary<string, string>();
                }
                // The bmi entry is rounded to a whole number with Math.Round's default to-even
                // rule, so 22.9 gives 23 and 22.5 gives 22.
                results.risultati.Add("bmi", string.Format("{0}", Math.Round(results.risultato_numerico, 0)));
                results.risultati.Add("bmi_testo", results.risultato_informazione);
            }
        }
        /// <summary>
        /// Picks the overweight and obesity cutoffs for sesso and age. It also sets the underweight
        /// cutoffs, which are non-zero only from 18, and appends its reference text to the result.
        /// </summary>
        private static void Soglie_bmi(ref Results result, string sesso, double eta_dec, ref double soglia_obesita, ref double soglia_sovrappeso, out double soglia_sottopeso, out double soglia_sottopeso_grave, out double incremento)
        {
            result.riferimento_in_letteratura += "Tim J Cole, BMJ 2000, 320:1240";
            incremento = 0.50001;
            // Each row holds four values: sesso F reads the second and fourth, any other sesso the
            // first and third. Rows are tried in half-year steps by upper bound, so eta_dec 7.2
            // takes the row for below 7.5.
            double[] bmi_p25_p85;
            // The same fixed row applies below 2 and from 18. bmi rejects ages under 2 when an age
            // is given, so this first row is reached only when eta_in_anni was empty.
            if (eta_dec < 2)
            {
                bmi_p25_p85 = new double[] { 25, 25, 30, 30 };
            }
            else if (eta_dec < 2.5)
            {
                bmi_p25_p85 = new double[] { 18.41, 18.02, 20.09, 19.81 };
            }
            else if (eta_dec < 3)
            {
                bmi_p25_p85 = new double[] { 18.13, 17.76, 19.80, 19.55 };
            }
            else if (eta_dec < 3.5)
            {
                bmi_p25_p85 = new double[] { 17.89, 17.56, 19.57, 19.36 };
            }
            else if (eta_dec < 4)
            {
                bmi_p25_p85 = new double[] { 17.69, 17.40, 19.39, 19.23 };
            }
            else if (eta_dec < 4.5)
            {
                bmi_p25_p85 = new double[] { 17.55, 17.28, 19.29, 19.15 };
            }
            else if (eta_dec < 5)
            {
                bmi_p25_p85 = new double[] { 17.47, 17.19, 19.26, 19.12 };
            }
            else if (eta_dec < 5.5)
            {
                bmi_p25_p85 = new double[] { 17.42, 17.15, 19.30, 19.17 };
            }
            else if (eta_dec < 6)
            {
                bmi_p25_p85 = new double[] { 17.45, 17.20, 19.47, 19.34 };
            }
            else if (eta_dec < 6.5)
            {
                bmi_p25_p85 = new double[] { 17.55, 17.34, 19.78, 19.65 };
            }
            else if (eta_dec < 7)
            {
                bmi_p25_p85 = new double[] { 17.71, 17.53, 20.23, 20.08 };
            }
            else if (eta_dec < 7.5)
            {
                bmi_p25_p85 = new double[] { 17.92, 17.75, 20.63, 20.51 };
            }
            else if (eta_dec < 8)
            {
                bmi_p25_p85 = new double[] { 18.16, 18.03, 21.09, 21.01 };
            }
            else if (eta_dec < 8.5)
            {
                bmi_p25_p85 = new double[] { 18.44, 18.35, 21.60, 21.57 };
            }
            else if (eta_dec < 9)
            {
                bmi_p25_p85 = new double[] { 18.76, 18.69, 22.17, 22.18 };
            }
            else if (eta_dec < 9.5)
            {
                bmi_p25_p85 = new double[] { 19.10, 19.07, 22.77, 22.81 };
            }
            else if (eta_dec < 10)
            {
                bmi_p25_p85 = new double[] { 19.46, 19.45, 23.39, 23.46 };
            }
            else if (eta_dec < 10.5)
            {
                bmi_p25_p85 = new double[] { 19.84, 19.86, 24.00, 24.11 };
            }
            else if (eta_dec < 11)
            {
                bmi_p25_p85 = new double[] { 20.20, 20.29, 24.57, 24.77 };
            }
            else if (eta_dec < 11.5)
            {
                bmi_p25_p85 = new double[] { 20.55, 20.74, 25.10, 25.42 };
            }
            else if (eta_dec < 12)
            {
                bmi_p25_p85 = new double[] { 20.89, 21.20, 25.58, 26.05 };
            }
            else if (eta_dec < 12.5)
            {
                bmi_p25_p85 = new double[] { 21.22, 21.68, 26.02, 26.67 };
            }
            else if (eta_dec < 13)
            {
                bmi_p25_p85 = new double[] { 21.56, 22.14, 26.43, 27.24 };
            }
            else if (eta_dec < 13.5)
            {
                bmi_p25_p85 = new double[] { 21.91, 22.58, 26.84, 27.76 };
            }
            else if (eta_dec < 14)
            {
                bmi_p25_p85 = new double[] { 22.27, 22.98, 27.25, 28.20 };
            }
            else if (eta_dec < 14.5)
            {
                bmi_p25_p85 = new double[] { 22.62, 23.34, 27.63, 28.57 };
            }
            else if (eta_dec < 15)
            {
                bmi_p25_p85 = new double[] { 22.96, 23.66, 27.98, 28.87 };
            }
            else if (eta_dec < 15.5)
            {
                bmi_p25_p85 = new double[] { 23.29, 23.94, 28.30, 29.11 };
            }
            else if (eta_dec < 16)
            {
                bmi_p25_p85 = new double[] { 23.60, 24.17, 28.60, 29.29 };
            }
            else if (eta_dec < 16.5)
            {
                bmi_p25_p85 = new double[] { 23.90, 24.37, 28.88, 29.43 };
            }
            else if (eta_dec < 17)
            {
                bmi_p25_p85 = new double[] { 24.19, 24.54, 29.14, 29.56 };
            }
            else if (eta_dec < 17.5)
            {
                bmi_p25_p85 = new double[] { 24.46, 24.70, 29.41, 29.69 };
            }
            else if (eta_dec < 18)
            {
                bmi_p25_p85 = new double[] { 24.73, 24.85, 29.70, 29.84 };
            }
            else
            {
                bmi_p25_p85 = new double[] { 25, 25, 30, 30 };
            }
            // sesso must not be null, since ToUpper is called on it.
            if (sesso.ToUpper() == "F")
            {
                soglia_sovrappeso = bmi_p25_p85[1];
                soglia_obesita = bmi_p25_p85[3];
            }
            else
            {
                soglia_sovrappeso = bmi_p25_p85[0];
                soglia_obesita = bmi_p25_p85[2];
            }
            if (eta_dec >= 18)
            {
                soglia_sottopeso = 20;
                soglia_sottopeso_grave = 18;
            }
            else
            {
                // Under 18 the underweight cutoffs are 0; the child branch in bmi does not read
                // them.
                soglia_sottopeso = 0;
                soglia_sottopeso_grave = 0;
            }
        }
    }
}
