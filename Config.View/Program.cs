using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace Config.View
{
    static class Program
    {
        /// <summary>
        /// Kept static so the named mutex stays referenced while the main form runs.
        /// </summary>
        static Mutex mutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool mutexAcquired = false;
            string strCopyRight = "";
            string culture = "";
            // Only the process that creates this name gets true, so later launches skip the UI and
            // exit.
            mutex = new Mutex(true, "AEExConfigTool", out mutexAcquired);
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if (appSettings["Culture"] != null)
            {
                culture = appSettings["Culture"];

                if (appSettings["Locale"] != null)
                {
                    // Culture "fr" with Locale "FR" gives "fr-FR"; Locale alone is ignored.
                    culture = culture + "-" + appSettings["Locale"];
                }
            }

            // Without a Culture setting the thread keeps its default cultures.
            if (culture != "")
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
            }


            if (mutexAcquired)
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                strCopyRight = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetAssembly(typeof(ViewMain)), typeof(AssemblyCopyrightAttribute))).Copyright;
                AdvancedSplash.Splash.ShowSplash(500, strCopyRight);
                System.Windows.Forms.Application.Run(new ViewMain(args));
            }
        }
    }
}
