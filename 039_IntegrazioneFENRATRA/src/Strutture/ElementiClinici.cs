/*
 * Collects the clinical items for one patient in three lists of Impegnativa, Terapia and
 * Accertamento. The constructor creates all three empty, and no setter replaces them, so the
 * getters never return null.
 */
using System.Collections.Generic;
using Beans;

namespace IntegrazioneFENRATRA.Strutture
{
    public class ElementiClinici
    {
        //***************************************
        private List<Impegnativa> impegnative;
        private List<Terapia> terapie;
        private List<Accertamento> accertamenti;

        //***************************************
        public List<Impegnativa> Impegnative { get => impegnative; }
        public List<Terapia> Terapie { get => terapie; }
        public List<Accertamento> Accertamenti { get => accertamenti; }

        //***************************************
        public ElementiClinici()
        {
            impegnative = new List<Impegnativa>();
            terapie = new List<Terapia>();
            accertamenti = new List<Accertamento>();
        }

        //***************************************
        public void Add(Impegnativa i)
        {
            impegnative.Add(i);
        }
        public void Add(Terapia t)
        {
            terapie.Add(t);
        }
        public void Add(Accertamento a)
        {
            accertamenti.Add(a);
        }
    }
}
