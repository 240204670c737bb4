/*
 * Turns one set of counts into four sub-indices, Igen, Iprob, Iprev and Ipdta, and combines them
 * into Ivaqc with weights 0.20, 0.35, 0.25 and 0.20. Each sub-index is a weighted mean of ratios
 * built with INDICE, or ADERENZA for prevalences. Their denominators are either cohort counts from
 * the stats or expected values from ixrivex.Parametri. Every helper also writes its intermediate
 * value into the one results object as a side effect, so the returned results carry the whole
 * breakdown. When rounding is on, it is applied at every level, so upper levels combine already
 * rounded figures.
 */
using System;
using Elvetia.Log;
using IXRIVEX.Resources;

namespace IXRIVEX
{
    /// <summary>
    /// Calcolo degli indicatori di performance clinica
    /// regionali. 
    /// </summary>
    public class IXRIVEXIndicatori
    {
        /// <summary>
        /// Shares the stats object with ixrivex.Misure, so both see the same instance.
        /// </summary>
        private IXRIVEXStats misure;
        /// <summary>
        /// The single object both GetResults overloads return; each call recomputes every field and
        /// overwrites this same instance.
        /// </summary>
        private IXRIVEXResults ixrivex;
        public IXRIVEXIndicatori(IXRIVEXStats s)
        {
            ixrivex = new IXRIVEXResults();
            ixrivex.Misure = s;
            this.misure = s;
        }
        /// <summary>
        /// Restituisce i risultati del calcolo dell'IXRIVEX
        /// </summary>
        /// <param name="arrotondaAlSecondoDecimale"></param>
        /// <returns></returns>
        public IXRIVEXResults GetResults(bool arrotondaAlSecondoDecimale)
        {
            // This overload leaves NumeroAssistiti unchanged on the results object.
            ixrivex.Ivaqc = IQ(arrotondaAlSecondoDecimale);
            return ixrivex;
        }
        /// <summary>
        /// restituisce i risultati del calcolo dell'IXRIVEX
        /// </summary>
        /// <param name="arrotondaAlSecondoDecimale"></param>
        /// <returns></returns>
        public IXRIVEXResults GetResults(int numeroAssistiti, bool arrotondaAlSecondoDecimale)
        {
            ixrivex.Ivaqc = IQ(arrotondaAlSecondoDecimale);
            ixrivex.NumeroAssistiti = numeroAssistiti;
            return ixrivex;
        }
        /// <summary>
        /// Calcola la somma ponderata dei quattro indicatori
        /// principali.
        /// </summary>
        private float IQ(bool round)
        {
            float igen = GetIgen(round);
            float iprob = GetIprob(round);
            float iprev = GetIprev(round);
            float ipdta = GetIpdta(round);
            ixrivex.Igen = igen;
            ixrivex.Iprob = iprob;
            ixrivex.Iprev = iprev;
            ixrivex.Ipdta = ipdta;
            // The weights sum to 1 and every sub-index lies between 0 and 1 for non-negative
            // counts; example: 0.5, 0.8, 0.6, 0.4 gives 0.10+0.28+0.15+0.08 = 0.61.
            float prod = (float)0.20 * igen + (float)0.35 * iprob + (float)0.25 * iprev + (float)0.20 * ipdta;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }
       /// <summary>
        /// Calcolo dell'indicatore 1 (Igen)
        /// </summary>
        /// <returns></returns>
        private float GetIgen(bool rou)
        {
            // Five components are measured against adults (Paz18), and the cardiovascular-risk
            // component against its own cohort, PazRcv.
            float tot_peso = Peso_Ig(rou);
            float tot_ferum = Fumo_Ig(rou);
            float tot_h = H_Ig(rou);
            float tot_pil = Press_Ig(rou);
            float tot_alc = Alc_Ig(rou);
            float tot_rcv = Rcv_Ig(rou);
            
            ixrivex.Peso = tot_peso;
            ixrivex.Fumo = tot_ferum;
            ixrivex.H = tot_h;
            ixrivex.Press = tot_pil;
            ixrivex.Alcol = tot_alc;
            ixrivex.Rcv = tot_rcv;

            // The component weights sum to 1, and the mean is then scaled by LapIgen and capped: a
            // mean of 0.6 with LapIgen 0.8 gives 0.75, a mean of 0.9 gives 1, and LapIgen 0 gives
            // 0.
            return IXRIVEXFunzioni.INDICE((float)0.20 * tot_peso + (float)0.30* tot_ferum + (float)0.20 * tot_h + (float)0.20 * tot_pil + (float)0.05 * tot_alc + (float)0.05 * tot_rcv,ixrivex.Parametri.LapIgen,rou);
        }

        private float Peso_Ig(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TotPeso, misure.Paz18, round);
        }
        
        private float Fumo_Ig(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TotFumo, misure.Paz18, round);
        }
        
        private float H_Ig(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TotH, misure.Paz18, round);
        }
        
        private float Press_Ig(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TotPress, misure.Paz18, round);
        }
        
        private float Alc_Ig(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TotAlcol, misure.Paz18, round);
        }
        
        private float Rcv_Ig(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TotRcv, misure.PazRcv, round);
        }
        /// <summary>
        /// Calcolo dell'indicatore 3 (Iprev)
        /// </summary>
        /// <returns></returns>
        private float GetIprev(bool round)
        {

            float prevD = Prev_Diab(round);
            float prevB = Prev_Bpco40(round);
            float prevI = Prev_Iper(round);
            float prevS = Prev_Sco(round);
            float prevO = Prev_Onco(round);

            ixrivex.CompDiab=prevD;
            ixrivex.CompBpco40=prevB;
            ixrivex.CompIper=prevI;
            ixrivex.CompSco=prevS;
            ixrivex.CompOnco=prevO;

            // The oncology term has weight zero, so its prevalence and adherence are still
            // computed and stored but never move Iprev; the other four weights sum to 1.
            float prod = (float)0.25 * prevD + (float)0.25 * prevB + (float)0.25 * prevI + (float)0.25 * prevS + 0 * prevO;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }
        #region Funzioni calcolo di aderenza alle raccomandazioni Age.Na.S

        
        /// <summary>
        /// Restituisce la prevalenza di pazienti con diagnosi
        /// di Diabete Mellito tipo 2
        /// </summary>
        /// <returns></returns>
        private float PrevalenzaDiab(bool round)
        {
            // Each prevalence uses its own age cohort: diabetes over Paz14, BPCO over Paz40, and
            // the remaining conditions over Paz18.
            return IXRIVEXFunzioni.INDICE(misure.PazDiab, misure.Paz14, round);
        }
        /// <summary>
        /// Restituisce l'indicatore di aderenza alla prevalenza attesa
        /// dei pazienti con DM2
        /// </summary>
        /// <param name="round"></param>
        /// <returns></returns>
        private float Prev_Diab(bool round)
        {
            float prevDiab = PrevalenzaDiab(round);
            ixrivex.PrevDiab = prevDiab;
            // Observed prevalence is compared with the expected one through a square root: 0.05
            // against 0.08 gives sqrt(0.625), about 0.79, and anything above the expectation gives
            // 1.
            return IXRIVEXFunzioni.ADERENZA(prevDiab, ixrivex.Parametri.PrevAttesaD,round);
        }

        /// <summary>
        /// Restituisce la prevalenza di pazienti con BPCO > 40 anni
        /// </summary>
        /// <param name="round"></param>
        /// <returns></returns>
        private float PrevalenzaBpco(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.PazBpco40, misure.Paz40, round);
        }
        /// <summary>
        /// Restituisce l'indicatore di aderenza alla prevalenza attesa
        /// dei pazienti con BPCO > 40 anni
        /// </summary>
        /// <param name="round"></param>
        /// <returns></returns>
        private float Prev_Bpco40(bool round)
        {
            float prevBpco = PrevalenzaBpco(round);
            ixrivex.PrevBpco40 = prevBpco;
            return IXRIVEXFunzioni.ADERENZA(prevBpco, ixrivex.Parametri.PrevAttesaB,round);
        }

        private float PrevalenzaIper(bool round)
        {
            // Hypertension prevalence among adults is stored in PrevIper before the adherence
            // step.
            return IXRIVEXFunzioni.INDICE(misure.PazIper, misure.Paz18, round);
        }

        private float Prev_Iper(bool round)
        {
            float prevIper = PrevalenzaIper(round);
            ixrivex.PrevIper = prevIper;
            return IXRIVEXFunzioni.ADERENZA(prevIper, ixrivex.Parametri.PrevAttesaI, round);
        }

        private float PrevalenzaSco(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.PazSco, misure.Paz18, round);
        }

        private float Prev_Sco(bool round)
        {
            float prevSco = PrevalenzaSco(round);
            ixrivex.PrevSco = prevSco;
            return IXRIVEXFunzioni.ADERENZA(prevSco, ixrivex.Parametri.PrevAttesaS,round);
        }

        private float PrevalenzaOnco(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.PazOnco, misure.Paz18, round);
        }

        private float Prev_Onco(bool round)
        {
            float prevOnco = PrevalenzaOnco(round);
            ixrivex.PrevOnco = prevOnco;
            // The result is stored even though Iprev ignores it.
            return IXRIVEXFunzioni.ADERENZA(prevOnco, ixrivex.Parametri.PrevAttesaO, round);
        }
        #endregion

        #region Funzioni calcolo delle registrazioni generali

        /// <summary>
        /// Registration rates are measured within each disease cohort, not the whole list of
        /// patients.
        /// </summary>
        private float RegPesoSco(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.RegPesoSco, misure.PazSco, round);
        }

        private float RegGli(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.RegGli, misure.PazDiab, round);
        }
        private float RegMicroalb(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.RegMicroalb, misure.PazDiab, round);
        }
        private float RegSpiro(bool round)
        {
            // The spirometry and smoking rates use all BPCO patients (PazBpco), unlike the
            // prevalence, which uses PazBpco40.
            return IXRIVEXFunzioni.INDICE(misure.RegSpiro, misure.PazBpco, round);
        }
        private float RegFumoBpco(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.RegFumoBpco, misure.PazBpco, round);
        }
        private float RegPress(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.RegPress, misure.PazIper, round);
        }
        private float RegEcg40(bool round)
        {
            // The ECG rate uses the over-40 subset of that cohort, PazSco40.
            return IXRIVEXFunzioni.INDICE(misure.RegEcg40, misure.PazSco40, round);
        }

        #endregion
        /// <summary>
        /// Calcolo dell'indicatore 2 (Iprob)
        /// </summary>
        /// <returns></returns>
        private float GetIprob(bool round)
        {
            float tot1 = N_Terapie_Prob_corrette(round);
            float tot2 = N_Accertamenti_Prob_Corretti(round);
            float tot3 = N_Prob_Attive(round);
            ixrivex.RegTerap = tot1;
            ixrivex.RegAcc = tot2;
            ixrivex.RegProb = tot3;
            // The weights 0.30, 0.30 and 0.40 sum to 1, so the result stays between 0 and 1.
            float prod = (float)0.30 * tot1 + (float)0.30 * tot2 + (float)0.40 * tot3;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }
        private float N_Terapie_Prob_corrette(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.TerapProb, misure.TerapTot, round);
        }
        private float N_Accertamenti_Prob_Corretti(bool round)
        {
            return IXRIVEXFunzioni.INDICE(misure.AccProb,misure.AccTot,round);
        }
        private float N_Prob_Attive(bool round)
        {
            // Active problems are set against exemptions and capped at 1 when problems outnumber
            // exemptions.
            return IXRIVEXFunzioni.INDICE(misure.ProbTot, misure.EsenzTot, round);
        }
        /// <summary>
        /// Calcolo dell'indicatore 4 (Ipdta)
        /// </summary>
        /// <returns></returns>
        private float GetIpdta(bool round)
        {
            float tot_IpdtaDiab = IpdtaDiab(round);
            float tot_IpdtaBpco = IpdtaBpco(round);
            float tot_IpdtaIper = IpdtaIper(round);
            float tot_IpdtaSco = IpdtaSco(round);

            ixrivex.PdtaDiab = tot_IpdtaDiab;
            ixrivex.PdtaBpco = tot_IpdtaBpco;
            ixrivex.PdtaIper = tot_IpdtaIper;
            ixrivex.PdtaSco = tot_IpdtaSco;

            // Each of the four pathway sub-indices has equal weight.
            float prod = 0.25F * tot_IpdtaDiab + 0.25F * tot_IpdtaBpco + 0.25F * tot_IpdtaIper + 0.25F * tot_IpdtaSco;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }


        private float IpdtaDiab(bool round)
        {
            float tot1 = Glicata(round);
            float tot2 = Microalb(round);
            ixrivex.Glicata = tot1;
            ixrivex.Microalb = tot2;
            float Diff1 = tot1;
            float Diff2 = tot2;
            // Diff1 and Diff2 are plain copies, so this is the mean of the two diabetes process
            // ratios.
            float prod = Diff1 * (float)0.50 + Diff2 * (float)0.50;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }
        private float IpdtaBpco(bool round)
        {
            float tot1 = Spiro(round);
            float tot2 = FumoBpco(round);
            ixrivex.Spiro = tot1;
            ixrivex.FumoBpco = tot2;
            float prod = 0.5F * tot1 + 0.5F * tot2;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }
        private float IpdtaIper(bool round)
        {
            // A single component, so this sub-index equals the blood-pressure ratio; the extra
            // rounding leaves an already rounded value unchanged.
            float prod = Ipdta_Press(round);
            ixrivex.Ipdta_Press = prod;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }
        private float IpdtaSco(bool round)
        {
            float tot1 = EKG(round);
            float tot2 = PesoSco(round);
            ixrivex.Ecg40 = tot1;
            ixrivex.PesoSco = tot2;
            float prod = 0.5F * tot1 + 0.5F * tot2;
            if(round)
                prod=(float)Decimal.Round((decimal)prod,2,MidpointRounding.AwayFromZero);
            return prod;
        }

        // indicatori di processo Diabete (1=4)
        private float Glicata(bool round)
        {
            // Two stages: the registration rate within the cohort, then a linear, capped
            // comparison with the expected rate; for example, 30 of 40 diabetics gives 0.75, which
            // against an expected 0.9 gives 0.83.
            float glicata = RegGli(round);
            // Keeps the raw rate, while IpdtaDiab stores the compared value in Glicata.
            ixrivex.PrevGli = glicata;
            return IXRIVEXFunzioni.INDICE(glicata,ixrivex.Parametri.AttesoGli,round);
        }

        private float Microalb(bool round)
        {
            float microalb = RegMicroalb(round);
            ixrivex.PrevMicroalb = microalb;
            return IXRIVEXFunzioni.INDICE(microalb,ixrivex.Parametri.AttesoMicroalb,round);
        }
        // indicatori di processo bpco (2=4)

        private float Spiro(bool round)
        {
            float spiro = RegSpiro(round);
            ixrivex.PrevSpiro = spiro;
            // Spirometry registrations among BPCO patients are measured against AttesoSpiro, with
            // the result capped at 1.
            return IXRIVEXFunzioni.INDICE(spiro,ixrivex.Parametri.AttesoSpiro,round);
        }

        private float FumoBpco(bool round)
        {
            float fumo = RegFumoBpco(round);
            ixrivex.PrevFumoBpco = fumo;
            return IXRIVEXFunzioni.INDICE(fumo,ixrivex.Parametri.AttesoFumoB, round);
        }
        // indicatori di processo iper (3=4)
        private float Ipdta_Press(bool round)
        {
            float pressIpdta = RegPress(round);
            ixrivex.PrevPress = pressIpdta;
            // The registered-pressure rate among hypertensive patients goes through the same two
            // stages against AttesoPres.
            return IXRIVEXFunzioni.INDICE(pressIpdta,ixrivex.Parametri.AttesoPres,round);
        }

        // indicatori di processo P40-Sco (4=4) 
        private float EKG(bool round)
        {
            float ekg = RegEcg40(round);
            ixrivex.PrevEcg40 = ekg;
            // ECG registrations in the over-40 cohort are compared with AttesoEcg.
            return IXRIVEXFunzioni.INDICE(ekg,ixrivex.Parametri.AttesoEcg, round);
        }
        private float PesoSco(bool round)
        {
            float peso = RegPesoSco(round);
            ixrivex.PrevPesoSco = peso;
            // Weight registrations in the cohort are compared with AttesoPesoS, with the result
            // capped at 1.
            return IXRIVEXFunzioni.INDICE(peso,ixrivex.Parametri.AttesoPesoS, round);
        }
    }
}
