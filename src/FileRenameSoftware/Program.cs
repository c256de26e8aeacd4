/*
 * Starts the program: loads the saved case dictionary, then runs the main window.
 */
using System;
using System.Windows.Forms;
using LanraVik;

namespace FileRenameSoftware
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// With no saved dictionary the built-in list stays.
        /// </summary>
        internal static FormMain CreateMainForm()
        {
            FileRenamer.ReadSpecialWords(FormCaseDictionary.DictionaryFile);
            return new FormMain();
        }
    }
}
