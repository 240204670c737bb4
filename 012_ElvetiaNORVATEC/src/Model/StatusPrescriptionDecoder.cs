/*
 * Turns a PrescriptionStatus into an Italian display message through one static switch, and
 * returns String.Empty when no case matches.
 */
using System;

namespace Elvetia.NORVATEC.Model
{
   public class StatusPrescriptionDecoder
    {
       /// <summary>
       /// Every declared letter from N to L has a case. CANCELLATA and both ANNULLATA names share
       /// D's value and land in the D case, and INSERITA lands in S. Only a value cast from an
       /// integer outside the enum matches no case.
       /// </summary>
       public static string Decode(PrescriptionStatus status)
       {
           // Starts empty, so a status with no case gives "" rather than null.
           string descr = String.Empty;

           switch (status)
           {
               case PrescriptionStatus.D:
                   descr = "Prescrizione cancellata";
                   break;
               case PrescriptionStatus.E:
                   descr = "Operazione fallita";
                   break;
               case PrescriptionStatus.I:
                   descr = "Operazione non valida";
                   break;
               case PrescriptionStatus.L:
                   descr = "Prescrizione bloccata dal titolare";
                   break;
               case PrescriptionStatus.N:
                   descr = "Prescrizione predisposta dalla segretaria in attesa di validazione";
                   break;
               case PrescriptionStatus.O:
                   descr = "Notifica";
                   break;
               // P, which the enum describes as printed, is shown here as a completed operation.
               case PrescriptionStatus.P:
                   descr = "Operazione completata";
                   break;
               case PrescriptionStatus.S:
                   descr = "Prescrizione in attesa di validazione";
                   break;
               case PrescriptionStatus.U:
                   descr = "Operazione in attesa di validazione";
                   break;
               case PrescriptionStatus.W:
                   descr = "Warning di stampa";
                   break;
           }

           return descr;

       }
    }
}
