/*
 * Reads and writes Key=Value entries under [Section] headers of a text file, rereading the whole
 * file on every call. Both methods match section and key names without regard to case.
 * IniWriteValue rewrites the whole file: it replaces the first matching key, or inserts the key
 * after the section's last non-blank line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ePOP
{
    /// <summary>
    /// Lecture et écriture de valeurs dans un fichier INI ([Section] puis Cle=Valeur)
    /// </summary>
    public class IniFile
    {
        private string _sChemin;

        public IniFile(string sChemin)
        {
            _sChemin = sChemin;
        }

        /// <summary>
        /// Valeur de la clé dans la section, chaîne vide si le fichier, la section ou la clé manque
        /// </summary>
        public string IniReadValue(string sSection, string sCle)
        {
            if (!File.Exists(_sChemin))
                return "";
            // Lines before any header belong to no named section and are skipped.
            string sSectionCourante = null;
            foreach (string sLigne in File.ReadAllLines(_sChemin, Encoding.Default))
            {
                string sTexte = sLigne.Trim();
                if (sTexte.StartsWith("[") && sTexte.EndsWith("]"))
                    sSectionCourante = sTexte.Substring(1, sTexte.Length - 2);
                else if (string.Equals(sSectionCourante, sSection, StringComparison.OrdinalIgnoreCase) && sTexte.Contains("="))
                {
                    // The line is split at the first '=', so a value may itself contain '='. For
                    // example, "Url=a=b" gives "a=b".
                    int iEgal = sTexte.IndexOf('=');
                    if (string.Equals(sTexte.Substring(0, iEgal).Trim(), sCle, StringComparison.OrdinalIgnoreCase))
                        return sTexte.Substring(iEgal + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// Ecrit la valeur de la clé dans la section, en créant le fichier, la section ou la clé au besoin
        /// </summary>
        public void IniWriteValue(string sSection, string sCle, string sValeur)
        {
            // A missing file starts as an empty list and is created by the final write.
            List<string> lLignes = File.Exists(_sChemin) ? new List<string>(File.ReadAllLines(_sChemin, Encoding.Default)) : new List<string>();
            string sSectionCourante = null;
            // Insertion index for a new key. It is set just after the matching header, then moved
            // past each non-blank line of the section, so trailing blank lines stay below the new
            // key. -1 means no matching header was found.
            int iFinSection = -1;
            for (int i = 0; i < lLignes.Count; i++)
            {
                string sTexte = lLignes[i].Trim();
                if (sTexte.StartsWith("[") && sTexte.EndsWith("]"))
                {
                    sSectionCourante = sTexte.Substring(1, sTexte.Length - 2);
                    if (string.Equals(sSectionCourante, sSection, StringComparison.OrdinalIgnoreCase))
                        iFinSection = i + 1;
                }
                else if (string.Equals(sSectionCourante, sSection, StringComparison.OrdinalIgnoreCase))
                {
                    if (sTexte.Contains("=") && string.Equals(sTexte.Substring(0, sTexte.IndexOf('=')).Trim(), sCle, StringComparison.OrdinalIgnoreCase))
                    {
                        // The rewritten line loses its original spacing and takes the caller's
                        // casing for the key.
                        lLignes[i] = sCle + "=" + sValeur;
                        File.WriteAllLines(_sChemin, lLignes.ToArray(), Encoding.Default);
                        return;
                    }
                    if (sTexte != "")
                        iFinSection = i + 1;
                }
            }
            if (iFinSection < 0)
            {
                // A missing section is appended at the end of the file, with the key placed just
                // below it.
                lLignes.Add("[" + sSection + "]");
                iFinSection = lLignes.Count;
            }
            lLignes.Insert(iFinSection, sCle + "=" + sValeur);
            File.WriteAllLines(_sChemin, lLignes.ToArray(), Encoding.Default);
        }
    }
}
