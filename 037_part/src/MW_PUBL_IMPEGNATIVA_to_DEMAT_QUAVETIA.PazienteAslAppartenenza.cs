#if !UNDER_CE
#pragma warning disable 1591
using System.CodeDom.Compiler;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

#pragma warning restore 1591
#endif
///<summary>
///<para>Compiled transform for the MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl stylesheet</para>
///</summary>
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA 
{
	private static XPathNavigator paziente_asl_appartenenza_sigla_provincia(XmlQueryRuntime runtime)
	{
		XPathNavigator vcopia_messaggio_message_command_paziente_asl_appartenenza_sigla_provincia = default(XPathNavigator);
		ElementContentIterator _0_Iter = default(ElementContentIterator);
		XPathNavigator _0_node;
		ElementContentIterator _1_Iter = default(ElementContentIterator);
		ElementContentIterator _2_Iter = default(ElementContentIterator);
		ElementContentIterator _3_Iter = default(ElementContentIterator);
		ElementContentIterator _4_Iter = default(ElementContentIterator);
		ElementContentIterator _5_Iter = default(ElementContentIterator);
		string vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 = null;
		XPathNavigator vbase_message_paziente_asl_appartenenza_sigla_provincia = default(XPathNavigator);
		string vbase_message_paziente_asl_appartenenza_sigla_provincia_value = null;
		ElementContentIterator _6_Iter = default(ElementContentIterator);
		ElementContentIterator _7_Iter = default(ElementContentIterator);
		ElementContentIterator _8_Iter = default(ElementContentIterator);
		ElementContentIterator _9_Iter = default(ElementContentIterator);
		ElementContentIterator _10_Iter = default(ElementContentIterator);
		ElementContentIterator _11_Iter = default(ElementContentIterator);
		if (!runtime.IsGlobalComputed(66)) { XmlQueryRuntime __runtime = runtime; int glob = 66;
			var __tmpRtf_1839391378 = runtime;
			vcopia_messaggio_message_command_paziente_asl_appartenenza_sigla_provincia = SyncToNavigator(vcopia_messaggio_message_command_paziente_asl_appartenenza_sigla_provincia, runtime.ExternalContext.DefaultDataSource /* Root() */);
			vcopia_messaggio_message_command_paziente_asl_appartenenza_sigla_provincia.MoveToRoot();
			_0_Iter.Create(vcopia_messaggio_message_command_paziente_asl_appartenenza_sigla_provincia, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _0_Iter.MoveNext())
			{
				_0_node = _0_Iter.Current;
				_1_Iter.Create(_0_node, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
				while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _1_Iter.MoveNext())
				{
					_2_Iter.Create(_1_Iter.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
					while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _2_Iter.MoveNext())
					{
						_3_Iter.Create(_2_Iter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
						while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _3_Iter.MoveNext())
						{
							_4_Iter.Create(_3_Iter.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
							while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _4_Iter.MoveNext())
							{
								_5_Iter.Create(_4_Iter.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
								if (_5_Iter.MoveNext())
								{
									vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 = _5_Iter.Current.Value;
								}
							}
						}
					}
				}
			}
			if (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null)
			{
				vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 = "";
			}
			string v_if_0_0;
			if (XsltFunctions.NormalizeSpace(vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0).Length > 0)
			{
				vbase_message_paziente_asl_appartenenza_sigla_provincia = SyncToNavigator(vbase_message_paziente_asl_appartenenza_sigla_provincia, runtime.ExternalContext.DefaultDataSource /* Root() */);
				vbase_message_paziente_asl_appartenenza_sigla_provincia.MoveToRoot();
				_6_Iter.Create(vbase_message_paziente_asl_appartenenza_sigla_provincia, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
				while (vbase_message_paziente_asl_appartenenza_sigla_provincia_value == null && _6_Iter.MoveNext())
				{
					_7_Iter.Create(_6_Iter.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
					while (vbase_message_paziente_asl_appartenenza_sigla_provincia_value == null && _7_Iter.MoveNext())
					{
						_8_Iter.Create(_7_Iter.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
						while (vbase_message_paziente_asl_appartenenza_sigla_provincia_value == null && _8_Iter.MoveNext())
						{
							_9_Iter.Create(_8_Iter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
							while (vbase_message_paziente_asl_appartenenza_sigla_provincia_value == null && _9_Iter.MoveNext())
							{
								_10_Iter.Create(_9_Iter.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
								while (vbase_message_paziente_asl_appartenenza_sigla_provincia_value == null && _10_Iter.MoveNext())
								{
									_11_Iter.Create(_10_Iter.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
									if (_11_Iter.MoveNext())
									{
										vbase_message_paziente_asl_appartenenza_sigla_provincia_value = _11_Iter.Current.Value;
									}
								}
							}
						}
					}
				}
				if (vbase_message_paziente_asl_appartenenza_sigla_provincia_value == null)
				{
					vbase_message_paziente_asl_appartenenza_sigla_provincia_value = "";
				}
				v_if_0_0 = XsltFunctions.NormalizeSpace(vbase_message_paziente_asl_appartenenza_sigla_provincia_value);
			}
			else
			{
				v_if_0_0 = paziente_asl_assistenza_sigla_provincia(runtime).Value;
			}
			__runtime.SetGlobalValue(glob, __tmpRtf_1839391378.TextRtfConstruction(v_if_0_0, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
		}
		return (XPathNavigator)runtime.GetGlobalValue(66);
		
	}
	private static XPathNavigator paziente_asl_appartenenza_codice(XmlQueryRuntime runtime)
	{
		XPathNavigator vcopia_messaggio_message_command_paziente_asl_appartenenza_codice = default(XPathNavigator);
		ElementContentIterator _0_Iter = default(ElementContentIterator);
		XPathNavigator _0_node;
		ElementContentIterator _1_Iter = default(ElementContentIterator);
		ElementContentIterator _2_Iter = default(ElementContentIterator);
		ElementContentIterator _3_Iter = default(ElementContentIterator);
		ElementContentIterator _4_Iter = default(ElementContentIterator);
		ElementContentIterator _5_Iter = default(ElementContentIterator);
		string vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 = null;
		XPathNavigator vbase_message_paziente_asl_appartenenza_codice = default(XPathNavigator);
		string vbase_message_paziente_asl_appartenenza_codice_value = null;
		ElementContentIterator _6_Iter = default(ElementContentIterator);
		ElementContentIterator _7_Iter = default(ElementContentIterator);
		ElementContentIterator _8_Iter = default(ElementContentIterator);
		ElementContentIterator _9_Iter = default(ElementContentIterator);
		ElementContentIterator _10_Iter = default(ElementContentIterator);
		ElementContentIterator _11_Iter = default(ElementContentIterator);
		if (!runtime.IsGlobalComputed(67)) { XmlQueryRuntime __runtime = runtime; int glob = 67;
			var __tmpRtf_734605165 = runtime;
			vcopia_messaggio_message_command_paziente_asl_appartenenza_codice = SyncToNavigator(vcopia_messaggio_message_command_paziente_asl_appartenenza_codice, runtime.ExternalContext.DefaultDataSource /* Root() */);
			vcopia_messaggio_message_command_paziente_asl_appartenenza_codice.MoveToRoot();
			_0_Iter.Create(vcopia_messaggio_message_command_paziente_asl_appartenenza_codice, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _0_Iter.MoveNext())
			{
				_0_node = _0_Iter.Current;
				_1_Iter.Create(_0_node, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
				while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _1_Iter.MoveNext())
				{
					_2_Iter.Create(_1_Iter.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
					while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _2_Iter.MoveNext())
					{
						_3_Iter.Create(_2_Iter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
						while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _3_Iter.MoveNext())
						{
							_4_Iter.Create(_3_Iter.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
							while (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null && _4_Iter.MoveNext())
							{
								_5_Iter.Create(_4_Iter.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
								if (_5_Iter.MoveNext())
								{
									vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 = _5_Iter.Current.Value;
								}
							}
						}
					}
				}
			}
			if (vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 == null)
			{
				vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0 = "";
			}
			string v_if_1_0;
			if (XsltFunctions.NormalizeSpace(vMW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA_XSL_UnnamedVariable_0).Length > 0)
			{
				vbase_message_paziente_asl_appartenenza_codice = SyncToNavigator(vbase_message_paziente_asl_appartenenza_codice, runtime.ExternalContext.DefaultDataSource /* Root() */);
				vbase_message_paziente_asl_appartenenza_codice.MoveToRoot();
				_6_Iter.Create(vbase_message_paziente_asl_appartenenza_codice, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
				while (vbase_message_paziente_asl_appartenenza_codice_value == null && _6_Iter.MoveNext())
				{
					_7_Iter.Create(_6_Iter.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
					while (vbase_message_paziente_asl_appartenenza_codice_value == null && _7_Iter.MoveNext())
					{
						_8_Iter.Create(_7_Iter.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
						while (vbase_message_paziente_asl_appartenenza_codice_value == null && _8_Iter.MoveNext())
						{
							_9_Iter.Create(_8_Iter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
							while (vbase_message_paziente_asl_appartenenza_codice_value == null && _9_Iter.MoveNext())
							{
								_10_Iter.Create(_9_Iter.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
								while (vbase_message_paziente_asl_appartenenza_codice_value == null && _10_Iter.MoveNext())
								{
									_11_Iter.Create(_10_Iter.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
									if (_11_Iter.MoveNext())
									{
										vbase_message_paziente_asl_appartenenza_codice_value = _11_Iter.Current.Value;
									}
								}
							}
						}
					}
				}
				if (vbase_message_paziente_asl_appartenenza_codice_value == null)
				{
					vbase_message_paziente_asl_appartenenza_codice_value = "";
				}
				v_if_1_0 = XsltFunctions.NormalizeSpace(vbase_message_paziente_asl_appartenenza_codice_value);
			}
			else
			{
				v_if_1_0 = paziente_asl_assistenza_codice(runtime).Value;
			}
			__runtime.SetGlobalValue(glob, __tmpRtf_734605165.TextRtfConstruction(v_if_1_0, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
		}
		return (XPathNavigator)runtime.GetGlobalValue(67);
		
	}
}
