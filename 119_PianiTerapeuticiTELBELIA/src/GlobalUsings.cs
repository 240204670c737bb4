// The plug-in names the national (MELSARIX) receipt proxies by their last namespace part, as inside 219.
global using AnnullaPTReference = PianiTerapeutici_MELSARIX.AnnullaPTReference;
global using ElencoProtocolliPTReference = PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference;
global using TrasmissionePTReference = PianiTerapeutici_MELSARIX.TrasmissionePTReference;
global using VisualizzaPTReference = PianiTerapeutici_MELSARIX.VisualizzaPTReference;
