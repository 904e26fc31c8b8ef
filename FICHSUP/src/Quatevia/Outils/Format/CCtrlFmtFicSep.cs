/*
 * Checks text records against the layout that one schema.ini section gives for the file named at
 * construction. LireFormat rereads schema.ini on every call and returns the column widths, along
 * with a separator where '\0' means fixed length. ValidFmtEnr compares the record's total length
 * or its field count against those widths and leaves any error text in MsgErr. ValidFic runs
 * ValidFmtEnr on each line of a file, so schema.ini is read once per line. Good lines go to one
 * output and numbered errors go to a log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Quatevia.Outils.Format
{
    /// <summary>
    /// Contrôle d'enregistrements séparés (ou de longueur fixe) selon leur description schema.ini
    /// </summary>
    public class CCtrlFmtFicSep
    {
        #region Champs
        // Fichier (ou programme) dont la section schema.ini décrit le format
        private string _sFichier;
        /// <summary>
        /// Message of the last failed ValidFmtEnr call. A success resets it to empty, and ValidFic
        /// reads it right after each failed check.
        /// </summary>
        public string MsgErr;
        #endregion

        public CCtrlFmtFicSep(string sFichier)
        {
            _sFichier = sFichier;
            MsgErr = "";
        }

        /// <summary>
        /// Vérifie un enregistrement selon la section du fichier dans sSchema (fichier schema.ini,
        /// ou répertoire qui le contient)
        /// </summary>
        public bool ValidFmtEnr(string sEnr, string sSchema)
        {
            char cSeparateur;
            // The schema is reread for each record. A missing section makes LireFormat throw
            // instead of this method returning false.
            List<int> lLargeurs = LireFormat(sSchema, out cSeparateur);
            if (cSeparateur == '\0')
            {
                // Fixed length: the record must be exactly the sum of the widths. For example,
                // Col1 Width 3 and Col2 Width 5 require 8 characters. A column without Width adds
                // 0.
                int iLongueur = 0;
                foreach (int i in lLargeurs) iLongueur += i;
                if (sEnr.Length != iLongueur)
                {
                    MsgErr = "Longueur de l'enregistrement " + sEnr.Length + " au lieu de " + iLongueur + ".";
                    return false;
                }
            }
            else if (sEnr.Split(cSeparateur).Length != lLargeurs.Count)
            {
                // Splitting gives one more piece than there are separators, so "a;b;c" with ';'
                // counts 3 and must equal the number of ColN lines. Separators inside quotes are
                // counted too.
                MsgErr = "Nombre de champs " + sEnr.Split(cSeparateur).Length + " au lieu de " + lLargeurs.Count + ".";
                return false;
            }
            MsgErr = "";
            return true;
        }

        /// <summary>
        /// Vérifie chaque ligne du fichier sNomFic : les valides vont dans sFicSor, les erreurs dans sNomLog
        /// </summary>
        public void ValidFic(string sNomFic, string sSchema, string sNomLog, string sFicSor, ref int iNbLu, ref int iNbOK, ref int iNbKO)
        {
            using (StreamWriter oSortie = new StreamWriter(sFicSor, false, Encoding.Default))
            using (StreamWriter oLog = new StreamWriter(sNomLog, false, Encoding.Default))
            {
                // The counters are incremented, never reset, so a caller can accumulate them
                // across files. iNbLu also numbers the line in the log. Both output files are
                // overwritten.
                foreach (string sLigne in File.ReadAllLines(sNomFic, Encoding.Default))
                {
                    iNbLu++;
                    if (ValidFmtEnr(sLigne, sSchema))
                    {
                        iNbOK++;
                        oSortie.WriteLine(sLigne);
                    }
                    else
                    {
                        iNbKO++;
                        oLog.WriteLine("Ligne " + iNbLu + " : " + MsgErr);
                    }
                }
            }
        }

        // Séparateur ('\0' pour une longueur fixe) et largeurs des colonnes de la section du fichier
        private List<int> LireFormat(string sSchema, out char cSeparateur)
        {
            // sSchema may be either the schema.ini file or the directory that holds it.
            if (Directory.Exists(sSchema))
                sSchema = Path.Combine(sSchema, "schema.ini");
            // The section is the file name without its extension plus ".txt", so "C:\x\DATA.csv"
            // and "DATA" both look for [DATA.txt]. Backslashes become '/' so that Windows-style
            // paths are also split on other platforms. The header comparison ignores case.
            string sSection = "[" + Path.GetFileNameWithoutExtension(_sFichier.Replace('\\', '/')) + ".txt]";
            List<int> lLargeurs = new List<int>();
            // Without a Format line in the section, the separator stays ';'.
            cSeparateur = ';';
            bool bSection = false;
            foreach (string sLigne in File.ReadAllLines(sSchema, Encoding.Default))
            {
                string sTexte = sLigne.Trim();
                if (sTexte.StartsWith("["))
                    bSection = string.Equals(sTexte, sSection, StringComparison.OrdinalIgnoreCase);
                else if (bSection && Regex.IsMatch(sTexte, @"^Format\s*=\s*FixedLength", RegexOptions.IgnoreCase))
                    cSeparateur = '\0';
                else if (bSection && Regex.IsMatch(sTexte, @"^Format\s*=\s*Delimited\(.\)", RegexOptions.IgnoreCase))
                    cSeparateur = sTexte[sTexte.IndexOf('(') + 1];
                else if (bSection && Regex.IsMatch(sTexte, @"^Col\d+\s*=", RegexOptions.IgnoreCase))
                {
                    // Width is searched anywhere on the Col line. A Col line without it still adds
                    // an entry, with width 0, so it counts as a field.
                    Match oLargeur = Regex.Match(sTexte, @"Width\s+(\d+)", RegexOptions.IgnoreCase);
                    lLargeurs.Add(oLargeur.Success ? int.Parse(oLargeur.Groups[1].Value) : 0);
                }
            }
            // An absent section, or one with no ColN lines, throws rather than letting every
            // record pass.
            if (lLargeurs.Count == 0)
                throw new Exception("Format du fichier " + _sFichier + " introuvable dans " + sSchema + ".");
            return lLargeurs;
        }
    }
}
