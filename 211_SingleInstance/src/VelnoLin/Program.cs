/*
 * Runs a console menu that starts, stops and queries one engine, but only when SingleApplication
 * finds no other copy of the same executable running. An optional first argument decides both
 * whether the console window is shown and whether the engine logs. The loop reads one command per
 * line and keeps at most one engine in a local variable, which every branch checks before using
 * it. The first pass runs the start command without waiting for input.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using NorvatecChatBachendServer.Engine;
using SingleInstance;

namespace VelnoLin
{
    internal class Program
    {
        /// <summary>
        /// http://www.pinvoke.net/search.aspx?search=ShowWindow&namespace=[*]
        /// http://www.pinvoke.net/default.aspx/user32.showwindow
        /// </summary>
        [DllImport("user32.dll", SetLastError = false)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Reached through the 'h' command in the loop below.
        /// </summary>
        private static void _printHelp()
        {
            Console.WriteLine("------------------------------");
            Console.WriteLine("Type 's' Start Engine");
            Console.WriteLine("Type 'x' Stop Engine");
            Console.WriteLine("Type 'q' Exit");
            Console.WriteLine("Type 'c' Remove expired session");
            Console.WriteLine("Type '?' Display Engine name");
            Console.WriteLine();
        }

        private static void Main(string[] args)
        {
            Engine engine = null;
            int port = 10090;
            // The values follow Win32 ShowWindow, where 0 hides the window and 1 shows it
            // normally. The same value later sets the engine's ShowLog flag, so logging is on only
            // when the console is shown.
            int nCmdShow = 0;
            // Only a first argument that equals CONSOLE_SHOW after trimming selects 1. Any other
            // argument, or none, leaves the window hidden.
            if (args.Length > 0)
                nCmdShow = (args[0].Trim() == "CONSOLE_SHOW") ? 1 : 0;

            // This returns false when another copy of this executable already runs. Main then
            // skips the whole block and ends without touching that copy.
            if (SingleApplication.Run())
            {
                var proc = Process.GetCurrentProcess();
                var hWnd = proc.MainWindowHandle;
                // A process with no main window reports a zero handle, so the call is skipped.
                if (hWnd != IntPtr.Zero)
                    ShowWindow(hWnd, nCmdShow);

                var exit = false;
                Console.ForegroundColor = ConsoleColor.Green;
                Console.Title = "NorvatecHttpX1V1Server Engine";

                // Seeding with 'S' makes the first pass start the engine, and the ToLower below
                // lets this upper-case seed match the 's' case.
                var selection = "S";
                while (true)
                {
                    // A command must be the whole line and is matched without regard to case. For
                    // example, 'S' and 's' both start the engine, but ' s' or an empty line falls
                    // to the default branch.
                    switch (selection.ToLower())
                    {
                        case "?":
                            if (engine != null)
                            {
                                Console.Clear();
                                Console.WriteLine("my name is " + engine.Name);
                                Console.WriteLine();
                            }
                            else
                            {
                                Console.Clear();
                                Console.WriteLine("no engine started.");
                                Console.WriteLine();
                            }
                            break;

                        case "h":
                            _printHelp();
                            break;

                        case "q":
                            var exitChoice = string.Empty;
                            if (engine != null)
                            {
                                Console.Clear();
                                Console.Write("Engine running. Stop and exit(y/n)?");
                                exitChoice = Console.ReadLine();
                                // Any answer other than y, including an empty line, clears the
                                // screen and keeps the loop running with the engine still up.
                                if (exitChoice.ToLower() == "y")
                                {
                                    engine.EndEngine();
                                    exit = true;
                                    Console.Clear();
                                    Console.Write("by!");
                                }
                                else
                                    Console.Clear();
                            }
                            else
                            {
                                // With no engine there is nothing to stop, so q ends the loop
                                // without asking.
                                exit = true;
                            }
                            break;

                        case "c":
                            if (engine != null)
                            {
                                engine.ClearSession();
                                Console.Clear();
                                Console.WriteLine("Expired session removed.");
                                Console.WriteLine();
                            }
                            else
                            {
                                Console.Clear();
                                Console.WriteLine("no engine started.");
                                Console.WriteLine();
                            }
                            break;

                        case "s":
                            Console.Clear();
                            // A second 's' while an engine exists only prints a notice, so at most
                            // one engine runs at a time.
                            if (engine == null)
                            {
                                engine = new Engine {ShowLog = (nCmdShow == 1)};
                                engine.StartX1V1Engine(port);
                                Console.WriteLine("Welcome to " + engine.Name +
                                                  " (I accept connections on port " + engine.ListeningPort + ")");
                                Console.WriteLine("NorvatecX1V1Module allows you to handle everything yourself.");
                                Console.WriteLine();
                            }
                            else
                            {
                                Console.Clear();
                                Console.WriteLine("Engine already started.");
                                Console.WriteLine();
                            }
                            break;
                        case "x":
                            // Stopping resets the variable, so a later 's' starts a new engine
                            // and 'q' exits without asking.
                            if(engine != null)
                            {
                                engine.EndEngine();
                                engine = null;
                            }
                            break;
                        default:
                            Console.WriteLine("Invalid choice! ");
                            Console.WriteLine();
                            break;
                    }

                    // This is checked after the switch, so the q branch's farewell is the last
                    // output and no further prompt is printed.
                    if (exit)
                        break;

                    Console.Write("$");
                    selection = Console.ReadLine();
                }
            }
        }
    }
}
