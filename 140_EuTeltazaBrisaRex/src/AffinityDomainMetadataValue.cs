/*
 * Holds one coded metadata value of an affinity domain: its classification scheme, value, display
 * name and coding scheme. The scheme goes through a property and the other three are public
 * fields.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
	[Serializable]
	public class AffinityDomainMetadataValue
	{
		internal string classificationScheme;

		public string Value;

		public string DisplayName;

		public string codingScheme;

		public string ClassificationScheme
		{
			get
			{
				return this.classificationScheme;
			}
			set
			{
				this.classificationScheme = value;
			}
		}

		public AffinityDomainMetadataValue(string classSch)
		{
			this.classificationScheme = classSch;
			// The one-argument form sets Value, DisplayName and codingScheme to empty strings
			// rather than leaving them null.
			this.Value = (this.DisplayName = (this.codingScheme = string.Empty));
		}

		public AffinityDomainMetadataValue(string classSch, string displayName, string codingSch, string value)
		{
			this.classificationScheme = classSch;
			this.Value = value;
			this.DisplayName = displayName;
			this.codingScheme = codingSch;
		}
	}
}
