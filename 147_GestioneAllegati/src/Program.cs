/*
 * Entry point: reads command-line switches, accepts the doctor's login and opens the attachment
 * management form in the mode the switches select. /B and /F set a start type that opens the form
 * with only the doctor and the filter values. Otherwise a patient is looked up, and the form opens
 * for the patient or for one attachment row. The testing switch lets a form open without a doctor
 * or a patient, and each Run call goes through SingleInstance.SingleApplication.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using GestioneAllegatiLib;

namespace GestioneAllegati
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Set before any database access so Npgsql keeps its legacy timestamp handling.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            String[] args = Environment.GetCommandLineArgs();
            LogicLogin logicLogin = new LogicLogin();
            string codiceMedico = null;
            string codicePaziente = null;
            string rowIdAllegato = null;
            string nomeTabella = null;
            string whereCondition = string.Empty;
            string orderBy = string.Empty;
            bool testing = false;
            string tipoAvvio = string.Empty;

            // Every argument is matched on its first two characters, case-insensitively; the
            // executable path that GetCommandLineArgs puts first is skipped. Values start after the third
            // character, so "/U:12345678" gives "12345678". Any argument beginning with "te" turns
            // on testing.
            foreach (string arg in args.Skip(1))
            {
                switch (arg.Substring(0, 2).ToUpper())
                {
                    // A later switch overrides an earlier one of the same kind, and /U, /B and /F
                    // all write codiceMedico, so the last of them wins.
                    case "/U":
                        codiceMedico = arg.Substring(3);
                        break;

                    case "/C":
                        codicePaziente = arg.Substring(3);
                        break;

                    case "/R":
                        rowIdAllegato = arg.Substring(3);
                        break;

                    case "/T":
                        nomeTabella = arg.Substring(3);
                        break;

                    case "TE":
                        testing = true;
                        break;

                    // Prints the help text to the console, and argument processing then goes on as
                    // usual.
                    case "/H":
                        Console.WriteLine("Utilizzo: GestioneAllegati.exe [/U: /C: /R: /T: /H: ]");
                        Console.WriteLine("/U:12345678 - con 12345678 Userid medico in esadecimale");
                        Console.WriteLine("/C:12345678 - con 12345678 Codice paziente in esadecimale (richiede /U )");
                        Console.WriteLine("/R:12345678 - con 12345678 Rowid allegato in esadecimale (richiede /U /C)");
                        Console.WriteLine("/T:cart_boh - con cart_boh tabella di cui /R è l'id (richiede /U /C /R)");
                        Console.WriteLine("/H mostra questo help");
                        break;

                    // The value is split on commas into doctor code, where condition and order by;
                    // "/B:AB,x,y" gives codiceMedico "AB", whereCondition "x" and orderBy "y".
                    // Parts after the third are ignored.
                    case "/B":
                        tipoAvvio = "B";
                        codiceMedico = arg.Substring(3);
                        string[] splitted = codiceMedico.Split(',');
                        codiceMedico = splitted[0];
                        whereCondition = splitted[1];
                        orderBy = splitted[2];
                        break;

                    case "/F":
                        tipoAvvio = "F";
                        codiceMedico = arg.Substring(3);
                        break;
                }
            }
            IUser medicoLog = null;
            if (!string.IsNullOrEmpty(codiceMedico))
            {
                // A null result means the code was not accepted; without testing, no form is
                // opened.
                medicoLog = logicLogin.Accept(codiceMedico);
            }

            // In testing mode with no doctor, the form opens without any context.
            if (medicoLog == null && testing)
            {
                SingleInstance.SingleApplication.Run(new frmGestioneAllegati());
                return;
            }

            if (tipoAvvio.Length > 0)
            {
                // The form gets the doctor, the filter values and the start type, and is built and
                // disposed within this using statement, with no Run call on it.
                using (frmGestioneAllegati frmGAll = new frmGestioneAllegati(medicoLog, whereCondition, orderBy, tipoAvvio)) ;
            }
            else
            {
                if (medicoLog != null || testing)
                {
                    IPaziente pazienteVisitato = null;
                    if (!string.IsNullOrWhiteSpace(codicePaziente))
                    {
                        // The patient code arrives in hexadecimal, as the help text states, and is
                        // converted before the lookup.
                        string funzCodPaciente = codicePaziente.HexToString();

                        pazienteVisitato = logicLogin.GetPaziente(funzCodPaciente);
                    }

                    if (pazienteVisitato == null && testing)
                    {
                        SingleInstance.SingleApplication.Run(new frmGestioneAllegati(medicoLog));
                        return;
                    }

                    if (pazienteVisitato != null || testing)
                    {
                        // With neither a row id nor a table, the patient's form opens. With a row
                        // id, the form opens on that row, with the table possibly null. A table
                        // without a row id opens nothing.
                        if (string.IsNullOrWhiteSpace(rowIdAllegato) && string.IsNullOrWhiteSpace(nomeTabella))
                        {
                            SingleInstance.SingleApplication.Run(new frmGestioneAllegati(medicoLog, pazienteVisitato));
                        }
                        else if (!string.IsNullOrWhiteSpace(rowIdAllegato))
                        {
                            SingleInstance.SingleApplication.Run(new frmGestioneAllegati(medicoLog, pazienteVisitato, rowIdAllegato, nomeTabella));
                        }
                    }
                }
            }
        }
    }
}
