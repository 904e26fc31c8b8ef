using System;
using System.IO;
using System.Xml;

namespace Quatevia.Outils.ParamRep
{
    /// <summary>
    /// Copie de répertoires et export / import des paramètres de répertoires.
    /// </summary>
    public class ParamRepertoire
    {
        /// <summary>
        /// Copie les fichiers et sous-répertoires de sSource dans sCible (fichiers existants remplacés)
        /// </summary>
        public static void CopierVersRepertoire(string sSource, string sCible)
        {
            Directory.CreateDirectory(sCible);
            foreach (string sFichier in Directory.GetFiles(sSource))
                File.Copy(sFichier, Path.Combine(sCible, Path.GetFileName(sFichier)), true);
            foreach (string sRepertoire in Directory.GetDirectories(sSource))
                CopierVersRepertoire(sRepertoire, Path.Combine(sCible, Path.GetFileName(sRepertoire)));
        }

        /// <summary>
        /// Ecrit les paramètres de répertoires de l'application dans le fichier XML sFichier
        /// </summary>
        /// <returns>vrai si le fichier est écrit</returns>
        public static bool ExporterParametre(string sApplication, string sFichier)
        {
            try
            {
                XmlDocument oDoc = new XmlDocument();
                XmlElement oRacine = oDoc.CreateElement("Parametres");
                oRacine.SetAttribute("Application", sApplication);
                oDoc.AppendChild(oRacine);
                foreach (SettingsNom sNom in Enum.GetValues(typeof(SettingsNom)))
                {
                    XmlElement oParam = oDoc.CreateElement(sNom.ToString());
                    // Un paramètre vide reste un élément vide (sans texte mis en forme)
                    if ((string)Properties.Settings.Default[sNom.ToString()] != "")
                        oParam.InnerText = (string)Properties.Settings.Default[sNom.ToString()];
                    oRacine.AppendChild(oParam);
                }
                oDoc.Save(sFichier);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lit le fichier XML sFichier dans les paramètres de répertoires, les enregistre,
        /// et garde une copie du fichier importé dans sRepertoire
        /// </summary>
        /// <returns>vrai si les paramètres sont importés</returns>
        public static bool ImporterParametre(string sFichier, string sRepertoire)
        {
            try
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sFichier);
                foreach (SettingsNom sNom in Enum.GetValues(typeof(SettingsNom)))
                {
                    XmlNode oParam = oDoc.DocumentElement.SelectSingleNode(sNom.ToString());
                    if (oParam != null)
                        Properties.Settings.Default[sNom.ToString()] = oParam.InnerText;
                }
                Properties.Settings.Default.Save();
                Directory.CreateDirectory(sRepertoire);
                File.Copy(sFichier, Path.Combine(sRepertoire, "Parametres.xml"), true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Paramètres exportés et importés
        private enum SettingsNom { RepertoireTravail, RepertoireSauvegarde }
    }
}
