using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace X1V1Gateway.Resources
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	internal class XDSb2HL7
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (X1V1Gateway.Resources.XDSb2HL7.resourceMan == null)
				{
					X1V1Gateway.Resources.XDSb2HL7.resourceMan = new ResourceManager("X1V1Gateway.Resources.XDSb2HL7", typeof(X1V1Gateway.Resources.XDSb2HL7).Assembly);
				}
				return X1V1Gateway.Resources.XDSb2HL7.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.resourceCulture;
			}
			set
			{
				X1V1Gateway.Resources.XDSb2HL7.resourceCulture = value;
			}
		}

		internal static string elenco_SARR_response_DOC
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.ResourceManager.GetString(StringCatalog.Decoder.mNEa5nfUpZ(unchecked(217110905 - -339709045) ^ 556803056), X1V1Gateway.Resources.XDSb2HL7.resourceCulture);
			}
		}

		internal static string elenco_SARR_response_HEADER
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.ResourceManager.GetString(StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-993036962) ^ -993054534), X1V1Gateway.Resources.XDSb2HL7.resourceCulture);
			}
		}

		internal static string SAASN_response
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.ResourceManager.GetString(StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-(-1211058362)) ^ 1211046780), X1V1Gateway.Resources.XDSb2HL7.resourceCulture);
			}
		}

		internal static string SAIN_response_DOC
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.ResourceManager.GetString(StringCatalog.Decoder.mNEa5nfUpZ(unchecked(1740923759) ^ 1740911127), X1V1Gateway.Resources.XDSb2HL7.resourceCulture);
			}
		}

		internal static string SAIN_response_HEADER
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.ResourceManager.GetString(StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-731267372 - 690321818) ^ -1421601674), X1V1Gateway.Resources.XDSb2HL7.resourceCulture);
			}
		}

		internal static string SARR_response
		{
			get
			{
				return X1V1Gateway.Resources.XDSb2HL7.ResourceManager.GetString(StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-1156783664) ^ -1156797474), X1V1Gateway.Resources.XDSb2HL7.resourceCulture);
			}
		}

		internal XDSb2HL7()
		{
		}
	}
}
