/*
 * Holds the program's shared settings. Each instance carries option flags and establishment
 * identifiers. Static fields build the working folders from the user's Documents folder plus keys
 * from the application configuration, and they find the import folder next to the executable.
 * getEtat returns an instance only on its first call and null after that, so the caller must keep
 * and pass along that first object.
 */
using System;
using System.IO;

namespace ZenvoNix
{
    public class Etat
    {
        private static bool instance_flag = false;

        public bool bPublic;
        public bool bPartiel;
        public string sFiness;
        public string sRaisonSociale;
        public bool bPlateauMedTec;

        public bool bSAC;
        public bool bSAMT;
        public bool bSAMIXTE;
        public bool bExportZenvoNix;

        public bool bAutresActivites;
        public bool bBudgetsAnnexes;
        public bool bLogistiqueMedicale;
        public bool bSI2;
        public bool bRealiserEtapesComptables;

        public static string sPathFichiers = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// Plain concatenation adds no separator, so each configured value needs its own leading
        /// backslash. A missing key gives null, which concatenation treats as empty and leaves just
        /// the Documents folder.
        /// </summary>
        public static string sRepEpmsi = sPathFichiers + System.Configuration.ConfigurationSettings.AppSettings["REP_EPMSI"];
        public static string sRepTravail = sPathFichiers + System.Configuration.ConfigurationSettings.AppSettings["REP_TRAVAIL"];
        public static string sRepExportAramis = sPathFichiers + System.Configuration.ConfigurationSettings.AppSettings["REP_EXPORT_ARAMIS"];
        public static string sRepSauvegarde = sPathFichiers + System.Configuration.ConfigurationSettings.AppSettings["REP_SAUVEGARDE"];


        /// <summary>
        /// Static initializers run in textual order, so sPath must stay above fi, and fi above the
        /// two paths derived from it.
        /// </summary>
        private static string sPath = System.Windows.Forms.Application.ExecutablePath;
        private static FileInfo fi = new FileInfo(sPath);
        public static string sPathApplication = fi.DirectoryName;
        public static string sPathImport = fi.DirectoryName+"\\import\\";

        /// <summary>
        /// These relative paths resolve against the current working directory, not sPathImport, so
        /// they match the executable's folder only when the process runs from there.
        /// </summary>
        public string ImportSAC = ".\\import\\SAC.txt";
        public string ImportSAMT = ".\\import\\SAMT.txt";
        public string ImportSAMXT = ".\\import\\SAMXT.txt";



        public static string sDataConnexion = System.Configuration.ConfigurationSettings.AppSettings["CONNEXION"];

        /// <summary>
        /// Being private, the constructor can only be reached through getEtat. sFiness and
        /// sRaisonSociale stay null until a caller assigns them.
        /// </summary>
        private Etat()
        {
            bSAC = false;
            bSAC = false;
            bSAMT = false;
            bSAMIXTE = false;
            bExportZenvoNix = false;
            bAutresActivites = false;
            bBudgetsAnnexes = false;
            bLogistiqueMedicale = false;
            bSI2 = false;
            bRealiserEtapesComptables = false;
            bPublic = false;
            bPlateauMedTec = false;
        }

        public static Etat getEtat()
        {
            if (instance_flag == false)
            {
                instance_flag = true;
                return new Etat();
            }
            else
                return null;
        }

        /// <summary>
        /// The value is static, so every instance returns the same connection string.
        /// </summary>
        public string getDataConnexion()
        {
            return sDataConnexion;
        }

    }
}
