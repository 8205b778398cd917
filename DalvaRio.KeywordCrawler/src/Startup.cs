/*
 * Lets only one copy of the program run, then opens the main form. It compares the full assembly
 * name of each other process's main executable with its own. On a match it shows a localized error
 * box and exits without creating Form1.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using DalvaRio.Core;

namespace DalvaRio.KeywordCrawler
{
    public class Startup
    {
        /// <summary>
        /// Win32 window-message imports; when sending WM_ACTIVATE, its wparam takes one of the WA_
        /// values below.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int SendMessage(IntPtr HWindows, int msg, int wparam, int lparam);

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int SetActiveWindow(IntPtr HWindows);

        public const int WM_ACTIVATE = 0x0006;
        public const int WA_INACTIVE = 0;
        public const int WA_ACTIVE = 1;
        public const int WA_CLICKACTIVE = 2;
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            Assembly current = System.Reflection.Assembly.GetExecutingAssembly();
            // The full name holds the name, version, culture and public key token, so a copy run
            // from another folder still matches while a different version does not.
            string name = current.FullName;
            int currentpid = Process.GetCurrentProcess().Id;
            foreach (Process p in Process.GetProcesses())
            {
                // Native executables, processes whose modules cannot be accessed and processes
                // that have ended since the listing throw here; the empty catch skips them and
                // checking continues.
                try
                {
                    // The current process and the Idle and System pseudo-processes are skipped.
                    if (p.Id != currentpid && p.ProcessName.ToLower() != "idle" && p.ProcessName.ToLower() != "system")
                    {
                        // Loads each candidate into this process; an executable that is not .NET
                        // throws BadImageFormatException, which the empty catch swallows.
                        Assembly assembly = System.Reflection.Assembly.LoadFile(p.MainModule.FileName);
                        if (assembly.FullName == name)
                        {
                            string errorMsg = "";
                            // A language other than FR or EN leaves the message empty, but the box
                            // is still shown and the program still exits.
                            switch (LocalizationManager.Lng)
                            {
                                // French language.
                                case "FR":
                                    errorMsg = "Une autre instance de Keyword Crawler est déjà en cours d'exécution sur cette machine.";
                                    break;
                                // English language.
                                case "EN":
                                    errorMsg = "An another instance of Keyword Crawler is already running in this computer.";
                                    break;
                            }

                            MessageBox.Show(errorMsg, "Keyword Crawler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                catch {}
            }
            // Blocks until the main form closes.
            Application.Run(new Form1());
			return;
		}
	}
}
