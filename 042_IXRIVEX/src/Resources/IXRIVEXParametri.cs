/*
 * Holds a fixed set of float parameters. The constructor assigns every value and no member changes
 * it afterwards, so every instance reads the same numbers. Several values are exposed under two
 * property names that return one shared field. IXRIVEXResults builds its own instance of this
 * class.
 */
#pragma warning disable CS1591, CS1573, CS0168, CS0219
namespace IXRIVEX.Resources
{
    public class IXRIVEXParametri
    {
        private float prevAttesaD;
        private float prevAttesaB;
        private float prevAttesaI;
        private float prevAttesaS;
        private float prevAttesaO;
        private float attesoGli;
        private float attesoMicroalb;
        private float attesoSpiro;
        private float attesoPesoS;
        private float attesoFumoB;
        private float attesoPres;
        private float attesoEcg;
        private float lapIgen;

        public float PrevAttesaD => this.prevAttesaD;

        public float PrevAttesaB => this.prevAttesaB;

        public float PrevAttesaI => this.prevAttesaI;

        public float PrevAttesaS => this.prevAttesaS;

        public float PrevAttesaO => this.prevAttesaO;

        public float AttesoGli => this.attesoGli;

        public float AttesoMicroalb => this.attesoMicroalb;

        public float AttesoSpiro => this.attesoSpiro;

        public float AttesoPesoS => this.attesoPesoS;

        public float AttesoFumoB => this.attesoFumoB;

        public float AttesoPres => this.attesoPres;

        public float AttesoEcg => this.attesoEcg;

        public float LapIgen => this.lapIgen;

        /// <summary>
        /// The properties from here on are second names for fields already exposed above:
        /// PrevAttesaDiab returns the same field as PrevAttesaD, AttesoEcg40 the same as AttesoEcg,
        /// and so on, so both names always agree.
        /// </summary>
        public float PrevAttesaDiab => this.prevAttesaD;

        public float PrevAttesaBpco40 => this.prevAttesaB;

        public float PrevAttesaIper => this.prevAttesaI;

        public float PrevAttesaSco => this.prevAttesaS;

        public float PrevAttesaOnco => this.prevAttesaO;

        public float AttesoPesoSco => this.attesoPesoS;

        public float AttesoFumoBpco => this.attesoFumoB;

        public float AttesoEcg40 => this.attesoEcg;

        /// <summary>
        /// Sets the only values these fields ever hold. There are no setters, so a value can change
        /// only by editing it here, and both of its property names follow.
        /// </summary>
        public IXRIVEXParametri()
        {
            this.prevAttesaD = 0.045f;
            this.prevAttesaB = 0.045f;
            this.prevAttesaI = 0.2f;
            this.prevAttesaS = 0.015f;
            this.prevAttesaO = 0.05f;
            this.attesoGli = 0.6f;
            this.attesoMicroalb = 0.6f;
            this.attesoSpiro = 0.7f;
            this.attesoPesoS = 0.8f;
            this.attesoFumoB = 0.9f;
            this.attesoPres = 0.7f;
            this.attesoEcg = 0.8f;
            this.lapIgen = 0.5f;
        }
    }
}
#pragma warning restore CS1591, CS1573, CS0168, CS0219
