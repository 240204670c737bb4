/*
 * Handles INorvatecNotification calls by matching the event name exactly and dispatching to a new
 * vaccinazioni instance created for each call. One event saves vaccinations for a fiscal code read
 * from the XML payload. Another cancels a vaccination by id and lot. A third builds markup text
 * listing lots, taken from the JSON that GetLottiAll returns and filtered by a code from the
 * payload. Any other event returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Elvetia.NORVATEC.Contract;
using Newtonsoft.Json;

namespace WelvaVio;

public class Notifications : INorvatecNotification
{
	public string Notification(string evento, string datiXml, string custom)
	{
		vaccinazioni vaccinazioni = new vaccinazioni();
		// Event names are compared with ==, which is an exact, case-sensitive match.
		if (evento == ".Scambi.SOLeventoSalutepaziente")
		{
			XmlDocument salvaDocument = new XmlDocument();
			salvaDocument.LoadXml(datiXml);
			string codiceFiscale = salvaDocument.SelectSingleNode(".PazienteFiscalCode").InnerText;
			return vaccinazioni.SalvaVaccinazione(codiceFiscale);
		}
		if (evento == ".Scambi.SOLeventoCancellaSomministrazione")
		{
			XmlDocument cancellaDocument = new XmlDocument();
			cancellaDocument.LoadXml(datiXml);
			string idVaccinazione = cancellaDocument.SelectSingleNode(".PazIDVacc").InnerText;
			string lotto = cancellaDocument.SelectSingleNode("./Lotto").InnerText;
			// Only an empty id is rejected with a message; the lot text is passed on even when
			// empty.
			if (string.IsNullOrEmpty(idVaccinazione))
			{
				return ".IDVaccinazione is mandatory";
			}
			return vaccinazioni.CancellaVaccinazioni(idVaccinazione, lotto);
		}
		if (evento == ".Scambi.SOLeventoEliminaLotto")
		{
			LotFilter lotFilter = new LotFilter();
			// Errors from these two lookups are swallowed and their results are not used, so
			// listing lots goes on even if they fail.
			try
			{
				vaccinazioni.GetCategorieRischio();
				vaccinazioni.GetCondizioniRischio();
			}
			catch (Exception)
			{
			}
			XmlDocument lottiDocument = new XmlDocument();
			lottiDocument.LoadXml(datiXml);
			lotFilter.MinsanCode = lottiDocument.SelectSingleNode(".CodMinsan").InnerText;
			string result = ".<Lotti.xml>";
			// If the JSON deserializes to null, an empty list is used so no lots are listed.
			List<LottiVaccino> list = JsonConvert.DeserializeObject<List<LottiVaccino>>(vaccinazioni.GetLottiAll()) ?? new List<LottiVaccino>();
			// The filter is applied only when the payload code is non-empty; otherwise every lot
			// is listed.
			if (list != null && !string.IsNullOrEmpty(lotFilter.MinsanCode))
			{
				list = list.FindAll(lotFilter.MatchesMinsan);
			}
			foreach (LottiVaccino item in list)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendLine(".<Lotto_Distribuito>");
				stringBuilder.AppendLine(".<Lotto on=\"" + item.lotto + "\" >");
				// The expiry value is parsed with Convert.ToDateTime under the current culture and
				// written as year, month and day digits; text that cannot be parsed throws.
				stringBuilder.AppendLine(".<DataScadenza>" + Convert.ToDateTime(item.dataScadenzaLotto).ToString(".yyyyMMdd") + "</DataScadenza>");
				stringBuilder.AppendLine(".<NumeroDosi>" + item.codMinsan + "</NumeroDosi>");
				stringBuilder.AppendLine("</Lotto>");
				stringBuilder.AppendLine("</Lotto_Distribuito>");
				// Each lot adds its own block between the opening and closing text.
				result += stringBuilder.ToString();
			}
			return result + ".</Lotti.xml>";
		}
		return "";
	}

	/// <summary>
	/// Captures the code so that MatchesMinsan can be passed to FindAll as a predicate; the match
	/// is exact string equality.
	/// </summary>
	private sealed class LotFilter
	{
		public string MinsanCode;

		internal bool MatchesMinsan(LottiVaccino lotto)
		{
			return lotto.codMinsan == MinsanCode;
		}
	}
}
