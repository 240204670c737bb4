/*
 * Orders the form's records by patient, keyed by surname, then first name, then date of the
 * record, then patient id. Each comparer looks up both patients in Assistiti by IdEsa before
 * comparing, so every record must belong to a listed patient. checkPpip filters a patient's PPIP
 * entries against ListaCodici. Two thin wrappers call RiempiListaPazienti and Main, and three
 * small private classes bundle load parameters, send parameters and a message result.
 */
using Beans;
using Beans.Beans;
using LACN;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Flussi59BisCom
{
	public partial class FormEstr59Bis : Form
	{
		/// <summary>
		/// Keeps only the care plans whose Codice is in ListaCodici and replaces the list with a new
		/// one. When Ppips is null it stays null rather than becoming empty.
		/// </summary>
		private void checkPpip(Assistito59Bis a)
		{
			if (a.Ppips != null)
			{
				// Kept entries stay in their original order, and duplicates survive because only
				// membership in ListaCodici is tested.
				a.Ppips = (from x in a.Ppips
				where ListaCodici.Contains(x.Codice)
				select x).ToList();
			}
		}

		/// <summary>
		/// Only calls RiempiListaPazienti; nothing is added or checked here.
		/// </summary>
		private void RiempiListaPazientiTask()
		{
			RiempiListaPazienti();
		}

		/// <summary>
		/// Only calls Main, in the same way as RiempiListaPazientiTask.
		/// </summary>
		private void MainTask()
		{
			Main();
		}

		/// <summary>
		/// Has a Comparison&lt;Ricovero&gt; shape, and each record's patient fields are read
		/// through its Visita base. For example, Rossi Anna against Rossi Luca has equal surnames,
		/// so Nome decides and the result is negative.
		/// </summary>
		private int CompareRicoveri(Ricovero a, Ricovero m)
		{
			// Both patients must be in Assistiti; if Find returns null for either one, the
			// Cognome access below throws while the list is being sorted.
			Assistito59Bis assistito59Bis = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == ((Visita)a).IdPaziente.IdEsa);
			Assistito59Bis assistito59Bis2 = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == ((Visita)m).IdPaziente.IdEsa);
			// A null Cognome on the first patient throws. A null on the second makes the first
			// sort after it, since string.CompareTo(null) returns a positive value.
			int comparison = ((PazienteBase)assistito59Bis).Cognome.CompareTo(((PazienteBase)assistito59Bis2).Cognome);
			if (comparison == 0)
			{
				comparison = ((PazienteBase)assistito59Bis).Nome.CompareTo(((PazienteBase)assistito59Bis2).Nome);
				if (comparison == 0)
				{
					comparison = ((Visita)a).DataEffettuazione.CompareTo(((Visita)m).DataEffettuazione);
					if (comparison == 0)
					{
						// Only separates different patients who share a name and a date; two
						// records of one patient on the same date compare as 0.
						comparison = ((Visita)a).IdPaziente.IdEsa.CompareTo(((Visita)m).IdPaziente.IdEsa);
					}
				}
			}
			return comparison;
		}

		/// <summary>
		/// Uses the same four-step key as CompareRicoveri, reading the patient id directly from the
		/// Visita.
		/// </summary>
		private int CompareVisite(Visita a, Visita m)
		{
			Assistito59Bis assistito59Bis = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == a.IdPaziente.IdEsa);
			Assistito59Bis assistito59Bis2 = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == m.IdPaziente.IdEsa);
			int comparison = ((PazienteBase)assistito59Bis).Cognome.CompareTo(((PazienteBase)assistito59Bis2).Cognome);
			if (comparison == 0)
			{
				comparison = ((PazienteBase)assistito59Bis).Nome.CompareTo(((PazienteBase)assistito59Bis2).Nome);
				if (comparison == 0)
				{
					comparison = a.DataEffettuazione.CompareTo(m.DataEffettuazione);
					if (comparison == 0)
					{
						comparison = a.IdPaziente.IdEsa.CompareTo(m.IdPaziente.IdEsa);
					}
				}
			}
			return comparison;
		}

		/// <summary>
		/// Applies the same ordering as CompareVisite, step for step.
		/// </summary>
		private int CompareAltreVisite(Visita a, Visita m)
		{
			Assistito59Bis assistito59Bis = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == a.IdPaziente.IdEsa);
			Assistito59Bis assistito59Bis2 = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == m.IdPaziente.IdEsa);
			int comparison = ((PazienteBase)assistito59Bis).Cognome.CompareTo(((PazienteBase)assistito59Bis2).Cognome);
			if (comparison == 0)
			{
				comparison = ((PazienteBase)assistito59Bis).Nome.CompareTo(((PazienteBase)assistito59Bis2).Nome);
				if (comparison == 0)
				{
					comparison = a.DataEffettuazione.CompareTo(m.DataEffettuazione);
					if (comparison == 0)
					{
						comparison = a.IdPaziente.IdEsa.CompareTo(m.IdPaziente.IdEsa);
					}
				}
			}
			return comparison;
		}

		/// <summary>
		/// Each PPIP is read through its Visita base for the patient id and the date.
		/// </summary>
		private int ComparePpip(PPIP a, PPIP m)
		{
			Assistito59Bis assistito59Bis = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == ((Visita)a).IdPaziente.IdEsa);
			Assistito59Bis assistito59Bis2 = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == ((Visita)m).IdPaziente.IdEsa);
			int comparison = ((PazienteBase)assistito59Bis).Cognome.CompareTo(((PazienteBase)assistito59Bis2).Cognome);
			if (comparison == 0)
			{
				comparison = ((PazienteBase)assistito59Bis).Nome.CompareTo(((PazienteBase)assistito59Bis2).Nome);
				if (comparison == 0)
				{
					comparison = ((Visita)a).DataEffettuazione.CompareTo(((Visita)m).DataEffettuazione);
					if (comparison == 0)
					{
						comparison = ((Visita)a).IdPaziente.IdEsa.CompareTo(((Visita)m).IdPaziente.IdEsa);
					}
				}
			}
			return comparison;
		}

		/// <summary>
		/// Compares surname and name only, with the patient taken from PDTABase.CodicePaziente. Two
		/// records of the same-named patient compare as 0, so the sort decides their relative
		/// order.
		/// </summary>
		private int ComparePdta(PDTA a, PDTA m)
		{
			Assistito59Bis assistito59Bis = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == ((PDTABase)a).CodicePaziente.IdEsa);
			Assistito59Bis assistito59Bis2 = Assistiti.Find((Assistito59Bis m1) => ((PazienteBase)m1).IdMw.IdEsa == ((PDTABase)m).CodicePaziente.IdEsa);
			int comparison = ((PazienteBase)assistito59Bis).Cognome.CompareTo(((PazienteBase)assistito59Bis2).Cognome);
			if (comparison == 0)
			{
				comparison = ((PazienteBase)assistito59Bis).Nome.CompareTo(((PazienteBase)assistito59Bis2).Nome);
			}
			return comparison;
		}

		/// <summary>
		/// Bundles the user and two flags into a single object.
		/// </summary>
		private class ParametriCaricamento
		{
			public User Utente { get; set; }

			public bool PrimaOpzione { get; set; }

			public bool SecondaOpzione { get; set; }
		}

		/// <summary>
		/// Bundles the send mode, the patient list, three texts and the user.
		/// </summary>
		private class ParametriInvio
		{
			public SendMode ModalitaInvio { get; set; }

			public List<Assistito59Bis> Assistiti { get; set; }

			public string PrimoTesto { get; set; }

			public string SecondoTesto { get; set; }

			public string TerzoTesto { get; set; }

			public User Utente { get; set; }
		}

		/// <summary>
		/// Holds the icon, text and title, which match the arguments of a MessageBox.Show call.
		/// </summary>
		private class EsitoMessaggio
		{
			public MessageBoxIcon Icona { get; set; }

			public string Messaggio { get; set; }

			public string Titolo { get; set; }
		}
	}
}
