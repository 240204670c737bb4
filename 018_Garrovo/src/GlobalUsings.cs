// The message box that stays above the host program (Elvetia.Security).
global using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;
