/*
 * Supplies the two ratio functions behind every indicator: INDICE returns num/den and ADERENZA its
 * square root, both 0 when den is 0 and 1 when num exceeds den. Only the computed branch is
 * rounded half away from zero to two decimals.
 */
using System;

using Beans;
using IXRIVEX.Resources;
namespace IXRIVEX
{
    public class IXRIVEXFunzioni
    {
        public static float INDICE(float num, float den,bool arrotondaAlSecondoDecimale)
        {
            float indice = 0;
            if (den == 0)
                indice = 0;
            else if (num > den)
                indice = 1;
            else
            {
                // Example: num 30, den 40 gives 0.75.
                indice = num / den;

                if(arrotondaAlSecondoDecimale)
                    indice=(float) Decimal.Round((decimal)indice, 2, MidpointRounding.AwayFromZero);
            }
            return indice;
        }

        public static float ADERENZA(float num, float den, bool arrotondaAlSecondoDecimale)
        {
            float indice = 0;
            if (den == 0)
                indice = 0;
            else if (num > den)
                indice = 1;
            else
            {
                // The square root lifts low ratios: 0.04/0.16 = 0.25 becomes 0.5; a negative ratio
                // gives NaN, which the decimal cast rejects with an OverflowException.
                indice =(float)(decimal)Math.Sqrt(num / den);

                if(arrotondaAlSecondoDecimale)
                    indice=(float)Decimal.Round((decimal)indice, 2, MidpointRounding.AwayFromZero);
            }
            return indice;
        }
    }
}
