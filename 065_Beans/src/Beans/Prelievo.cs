/*
 * Builds sample-collection items, each with a name, two codes and a quantity. The enum overload
 * fills one Prelievo from a fixed table per type. The string overload lowercases its input and
 * maps five plain names to a one-item list. Any other text goes to DecodeMillewinData, which
 * parses a "prel: " list into type/quantity pairs; each pair is turned back into an item through
 * the enum overload.
 */
using System;
using System.Collections.Generic;

namespace Beans.Beans
{
	public class Prelievo
	{
		public string Nome { get; set; }
		public string CodiceNT { get; set; }
		public string CodiceMW { get; set; }
		public int Quantita { get; set; }

		/// <summary>
		/// A type outside the five cases returns a Prelievo with null name and codes and Quantita
		/// 0, because qta is assigned only inside the cases.
		/// </summary>
		public static Prelievo PrelievoFactory(TipoPrelievo tipo, int qta=1)
		{
			Prelievo p = new Prelievo();
			switch (tipo)
			{
				case TipoPrelievo.Citologigico:
					p.CodiceMW = "1316";
					p.CodiceNT = "91.48.4";
					p.Nome = "Prelievo citologico";
					p.Quantita = qta;
					break;
				case TipoPrelievo.Microbiologico:
					p.CodiceMW = "1320";
					p.CodiceNT = "91.49.3";
					p.Nome = "Prelievo microbiologico";
					p.Quantita = qta;
					break;
				case TipoPrelievo.SangueVenoso:
					p.CodiceMW = "1319";
					p.CodiceNT = "91.49.2";
					p.Nome = "Prelievo di sangue venoso";
					p.Quantita = qta;
					break;
				case TipoPrelievo.SangueArterioso:
					p.CodiceMW = "1317";
					p.CodiceNT = "91.48.5";
					p.Nome = "Prelievo di sangue arterioso";
					p.Quantita = qta;
					break;
				case TipoPrelievo.SangueCapillare:
					p.CodiceMW = "1318";
					p.CodiceNT = "91.49.1";
					p.Nome = "Prelievo di sangue capillare";
					p.Quantita = qta;
					break;
			}
			return p;
		}

		public static List<Prelievo> PrelievoFactory(string prelievo)
		{
			// Lowercasing makes the name match case-insensitive. A null argument throws here, and
			// plain names get the default quantity of 1.
			prelievo = prelievo.ToLower();
			switch (prelievo)
			{
				case "citologico":
					return new List<Prelievo> {
						Prelievo.PrelievoFactory(TipoPrelievo.Citologigico)
					};
				case "microbiologico":
					return new List<Prelievo> {
						Prelievo.PrelievoFactory(TipoPrelievo.Microbiologico)
					};
				case "sangue venoso":
					return new List<Prelievo> {
						Prelievo.PrelievoFactory(TipoPrelievo.SangueVenoso)
					};
				case "sangue arterioso":
					return new List<Prelievo> {
						Prelievo.PrelievoFactory(TipoPrelievo.SangueArterioso)
					};
				case "sangue capillare":
					return new List<Prelievo> {
						Prelievo.PrelievoFactory(TipoPrelievo.SangueCapillare)
					};
				default:
					// Text that is neither a plain name nor a parsable "prel: " list yields an
					// empty list rather than an error.
					Dictionary<TipoPrelievo, int> p = DecodeMillewinData(prelievo);
					List<Prelievo> l = new List<Prelievo>();
					foreach(var item in p)
					{
						l.Add(PrelievoFactory(item.Key, item.Value));
					}
					return l;
			}
		}

		private static Dictionary<TipoPrelievo, int> DecodeMillewinData(string prelievo)
		{
			Dictionary<TipoPrelievo, int> d = new Dictionary<TipoPrelievo, int>();
			if (prelievo.StartsWith("prel: "))
			{
				// 6 is the length of the "prel: " prefix, which is matched after lowercasing.
				prelievo = prelievo.Substring(6);
				string[] voci = prelievo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				foreach(string voce in voci)
				{
					string item = voce.Trim();
					// The first six characters pick the type and the trimmed rest is the count.
					// For example, "venoso 2" gives SangueVenoso ×2, and "capil." gives
					// SangueCapillare ×1.
					if (item.Length < 6) continue;
					TipoPrelievo? tp = null;
					switch (item.Substring(0, 6))
					{
						case "capil.": tp = TipoPrelievo.SangueCapillare; break;
						case "citol.": tp = TipoPrelievo.Citologigico; break;
						case "microb": tp = TipoPrelievo.Microbiologico; break;
						case "venoso": tp = TipoPrelievo.SangueVenoso; break;
						case "arter.": tp = TipoPrelievo.SangueArterioso; break;
					}
					if (tp!=null)
					{
						int Quantita = -1;
						Int32.TryParse(item.Substring(6).Trim(), out Quantita);
						// A missing, non-numeric, zero or negative count becomes 1, since a failed
						// TryParse leaves 0.
						if (Quantita <= 0) Quantita = 1;

						// Dictionary.Add throws ArgumentException when one list names the same
						// type twice, as in "prel: venoso 1, venoso 2".
						d.Add((TipoPrelievo)tp, Quantita);
					}
				}
			}
			return d;
		}
	}
}
