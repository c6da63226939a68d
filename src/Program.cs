/*
 * Starts the application by setting the settings and registration file paths beside the
 * executable, seeding a shared random generator, and then choosing which form to run from the
 * registration data. The program leaves demo mode only when the stored email and code are both
 * present, the decrypted stored value equals the code, and IsValidRegData returns 1. Every other
 * outcome keeps IsDemoVersion true and opens the licence registration form.
 */
using System;
using System.Windows.Forms;

namespace ForexCopyTrading
{
    static class Program
    {
        public static string SettingsFileName;
        public static string RegDataFileName;
        public static bool IsDemoVersion = true;

        public static Random Rnd;
        public static Settings AppSettings;
        public static RegData AppRegData;
        public static string[] LanguagesFiles = new string[] {
            Application.StartupPath + "\\languages\\lang-en.txt" ,
            Application.StartupPath + "\\languages\\lang-it.txt" ,
            Application.StartupPath + "\\languages\\lang-ge.txt" ,
            Application.StartupPath + "\\languages\\lang-fr.txt" ,
            Application.StartupPath + "\\languages\\lang-sp.txt"
        };

        public static bool StopDataCollection = false;

        /// <summary>
        /// Returns the current StopDataCollection flag.
        /// </summary>
        public static bool IsStopped()
        {
            if (!StopDataCollection)
                return false;

            return true;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            SettingsFileName = Application.StartupPath + "\\settings.cfg";
            RegDataFileName = Application.StartupPath + "\\reg.dat";
            // Seeding with the current millisecond allows only 1000 distinct seeds, from 0 to 999.
            Rnd = new Random(DateTime.Now.Millisecond);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ValidateRegistration();
        }

        private static void ValidateRegistration()
        {
            //reads the reg.dat file
            AppRegData = RegData.Load(RegDataFileName);
            // If either field is empty, all checks are skipped and IsDemoVersion keeps its initial
            // true value.
            if (!string.IsNullOrEmpty(AppRegData.RegEmail) && !string.IsNullOrEmpty(AppRegData.RegCode))
            {
                // The key includes the machine name, so a reg.dat written on one computer decrypts
                // to a different value on another.
                if (RegData.Decrypt(AppRegData.RegEncryptVal, "REG_KEY_PLACEHOLDER" + Environment.MachineName).Equals(AppRegData.RegCode))
                {
                    int ret = RegData.IsValidRegData(AppRegData.RegEmail, AppRegData.RegCode);
                    // A result of 2 means expired; any other value leaves demo mode on without a
                    // message.
                    if (ret.Equals(1))
                    {
                        IsDemoVersion = false;
                    }
                    else if(ret.Equals(2))
                    {
                        IsDemoVersion = true;
                        MessageBox.Show("Your Software Expired, please renew with Software");
                    }
                }
            }

            // Application.Run blocks until the chosen form closes, so Main returns only after
            // that.
            if (IsDemoVersion)
            {
                Application.Run(new LicenceRegister());
            }
            else
            {
                Application.Run(new FrmMain());
            }
        }
    }
}
