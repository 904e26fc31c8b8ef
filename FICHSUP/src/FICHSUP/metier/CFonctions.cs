namespace FICHSUP.metier
{
    using System;
    using System.IO;
	using System.Text;
	
    /// <summary>
    /// Summary description for CFonctions.
    /// </summary>
    public class CFonctions
    {
        public CFonctions()
        {

        }
        /// <summary>
        /// Test si une chaine est un entier
        /// </summary>
        /// <param name="Valeur"></param>
        /// <returns>Valeur de type bool</returns>        
        public bool IsInteger(string Valeur)
        {
            try
            {
                // Any value that fits in a long is accepted. A failure is reported by throwing
                // with the value in the message rather than by returning false, so callers must
                // expect an exception.
                Convert.ToInt64(Valeur);
                return true;
            }
            catch (Exception err)
            {
                throw new Exception("La chaine " + Valeur + " n'est pas un entier :" + err.Message);
            }
        }

        /// <summary>
        /// Fonction qui retourne un booleen indiquant si une chaine de caractere appartient a un tableau de chaine de caractere
        /// </summary>
        /// <param name="Val">chaine recherchee</param>
        /// <param name="Liste">tableau de recherche</param>
        /// <returns>booleen indiquant si une chaine de caractere appartient a un tableau de chaine de caractere</returns>
        public bool bCompListe(string Val, string[] Liste)
        {
			if (Liste == null)
				return false;

			if (Val == null)
				return false;

            // The comparison is exact and case-sensitive. The first match stops the search.
            for (int i = 0; i < Liste.Length; i++)
            {
                if (Val == Liste[i])
                    return true;
            }

			return false;
        }

        /// <summary>
        /// Fonction qui convertit une période en date avec séparateur en valeurs séparées
        /// </summary>
        /// <param name="sPer">période (chaine de caractere de 2 caractere)</param>
        /// <param name="sAnnee">année (chaine de caractere sur 4 caracteres)</param>
        /// <param name="sep">séparateur</param>
        /// <returns>tableau de chaine de caractères contenant les valeurs en date</returns>	
        public string[] TrPeriodeToDate(string sPer, string sAnnee, string sep)
        {
            string[] sRetour = new string[2];

            if (!(Convert.ToInt32(sPer) <= 12 && Convert.ToInt32(sPer) >= 0) || !(sAnnee.Length == 4))
                throw new Exception("La periode est en dehors des bornes ou l'annee n'est pas sur 4 caracteres !");
            if (sPer == "0")
                sPer = "12";
            // Calcul du nb de jours dans le mois
            int nbJours = DateTime.DaysInMonth(Convert.ToInt32(sAnnee), Convert.ToInt32(sPer));

            // A null separator yields compact dates, such as "01012024".
            if (sep == null)
                sep = "";

            sRetour[0] = "01" + sep + "01" + sep + sAnnee;            // date début période
            // The range always starts on 1 January, so it covers the year up to the end of the
            // given month. Example: sPer "02", sAnnee "2024", sep "/" gives "01/01/2024" and
            // "29/02/2024".
            sRetour[1] = nbJours.ToString().PadLeft(2, '0') + sep + sPer.PadLeft(2, '0') + sep + sAnnee; // date fin période
            return sRetour;
        }

        /// <summary>
        /// Fonction qui convertit une période mensuelle en date avec séparateur en valeurs séparées
        /// </summary>
        /// <param name="sPer">période (chaine de caractere de 2 caractere)</param>
        /// <param name="sAnnee">année (chaine de caractere sur 4 caracteres)</param>
        /// <param name="sep">séparateur</param>
        /// <returns>tableau de chaine de caractères contenant les valeurs en date</returns>	
        public string[] TrPeriodeToDateMois(string sPer, string sAnnee, string sep)
        {
            string[] sRetour = new string[2];

            if (!(Convert.ToInt32(sPer) <= 12 && Convert.ToInt32(sPer) >= 0) || !(sAnnee.Length == 4))
                throw new Exception("La periode est en dehors des bornes ou l'annee n'est pas sur 4 caracteres !");
            if (sPer == "0")
                sPer = "12";
            // Calcul du nb de jours dans le mois
            int nbJours = DateTime.DaysInMonth(Convert.ToInt32(sAnnee), Convert.ToInt32(sPer));

            if (sep == null)
                sep = "";

            // The range covers the single given month. Example: sPer "02", sAnnee "2024", sep "/"
            // gives "01/02/2024" and "29/02/2024".
            sRetour[0] = "01" + sep + sPer.PadLeft(2, '0') + sep + sAnnee;            // date début période
            sRetour[1] = nbJours.ToString().PadLeft(2, '0') + sep + sPer.PadLeft(2, '0') + sep + sAnnee; // date fin période
            return sRetour;
        }

        /// <summary>
        /// Fonction de deletion de repertoire
        /// </summary>
        /// <param name="sFolderPath">FOlder a supprimer</param>
        /// <returns>bool indiquant si ok ou pas</returns>
        public bool DeleteFolder(string sFolderPath)
        {
            try
            {
                // The recursive flag removes all contents. A folder that is already missing counts
                // as success; other IO errors propagate.
                Directory.Delete(sFolderPath, true);
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fonction de creation de repertoire
        /// </summary>
        /// <param name="sFolderPath">FOlder a créer</param>
        /// <returns>bool indiquant si ok ou pas</returns>
        public bool CreateFolder(string sFolderPath)
        {
            try
            {
                // Creates any missing parent folders and does nothing if the folder already
                // exists.
                Directory.CreateDirectory(sFolderPath);
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fonction de reinitialisation de repertoire
        /// </summary>
        /// <param name="sDir">repertoire</param>
        public void ReinitDir(string sDir)
        {
            try
            {
                // Deleting before creating guarantees the folder ends up empty. Any failure is
                // rethrown as a generic message naming the folder.
                if (Directory.Exists(sDir) && !DeleteFolder(sDir))
                    throw new Exception();

                if (!CreateFolder(sDir))
                    throw new Exception();
            }
            catch (Exception)
            {
                throw new Exception("Impossible de reinitialiser le répertoire " + sDir);
            }
        }

        /// <summary>
        /// Test si un fichier ne se trouve pas dans le répertoire de l'application
        /// </summary>
        /// <param name="sFilePath"></param>
        /// <param name="sPathApplication"></param>
        /// <returns>booléen indiquant si chemin correct ou pas</returns>
        public bool isThePathCorrect(string sFilePath, string sPathApplication)
        {
            // Returns true when the file path does not start with the application path. This is a
            // plain prefix test on the strings, with no path normalisation.
            if (sFilePath.StartsWith(sPathApplication))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Suppression de fichier
        /// </summary>
        /// <param name="sFilePath"></param>
        /// <returns>bool indiquant si clear</returns>
        public bool DeleteFile(string sFilePath)
        {
            try
            {
                // A missing file counts as success.
                File.Delete(sFilePath);
            }
            catch (FileNotFoundException)
            {
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Conversion d'un string libre formate en DateTime DD/MM/YYYY
        /// </summary>
        /// <param name="sDate"></param>
        /// <returns> date</returns>
        /// <remarks>
        /// Lance une exception si l'argument ne correspond pas a une date valide
        /// Formats autorises JJMMAA , JJMMYYYY  , JJ/MM/YYYY
        /// Les separateurs sont automatiquement supprimes!!!!!!
        /// </remarks>
        public DateTime StringToDate(string sDate)
        {
			char[] sep=new char[]{'/', '-'};
            DateTime d = new DateTime();
            switch (sDate.Length)
            {
                case (6):
                    // Six-character form JJMMAA. Characters 0-1 give the day, 2-3 the month, and
                    // 4-5 the two-digit year, widened to four digits (for example 24 gives 2024).
                    d = new DateTime(System.Globalization.CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(Convert.ToInt32(sDate.Substring(4, 2))), Convert.ToInt32(sDate.Substring(2, 2)), Convert.ToInt32(sDate.Substring(0, 2)));
                    break;
                case (8):
					// An eight-character value can be either JJMMAAAA or a six-digit date wrapped
					// in separators. Trim removes only leading and trailing '/' or '-'; separators
					// inside the string stay in place; a wrapped six-digit date is then read as
					// JJMMAA. Example: "25122023" is read as day 25, month 12, year 2023.
					sDate=sDate.Trim(sep); 
					if (sDate.Length == 6)
						return StringToDate(sDate);
					d = new DateTime(Convert.ToInt32(sDate.Substring(4, 4)), Convert.ToInt32(sDate.Substring(2, 2)), Convert.ToInt32(sDate.Substring(0, 2)));
                    break;
                case (10):
                    // Ten-character form JJ/MM/AAAA. The separators at positions 2 and 5 are
                    // skipped, so any single character works there. Example: "25/12/2023" gives
                    // day 25, month 12, year 2023.
                    d = new DateTime(Convert.ToInt32(sDate.Substring(6, 4)), Convert.ToInt32(sDate.Substring(3, 2)), Convert.ToInt32(sDate.Substring(0, 2)));
                    break;
                default:
                    throw new ArgumentException("Mauvais format de la date", sDate);
            }
            return d;
        }

        /// <summary>
        /// Valid la date de validité d'un code dans une nomenclature
        /// </summary>
        /// <param name="sDateDeb"></param>
        /// <param name="sDateFin"></param>
        /// <param name="sDateValid"></param>
        /// <returns>booléen</returns>
        public bool ValidDate(string sDateDeb, string sDateFin, string sDateValid)
        {
            DateTime dDateDeb = this.StringToDate(sDateDeb);
            DateTime dDateFin = this.StringToDate(sDateFin);
            DateTime dDateValid = this.StringToDate(sDateValid);

            // Both bounds are strict, so a date equal to the start or end date returns false. Each
            // argument must be in a format StringToDate accepts, otherwise it throws.
            if (dDateValid > dDateDeb)
            {
                if (dDateValid < dDateFin)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Calcul du trimestre précédent
        /// </summary>
        /// <param name="trim"></param>
        /// <param name="an"></param>
        /// <returns>trimestre sous la forme &quot;n°trim - année&quot; </returns>
		/// <exception cref="Exception">levée si le trimestre en paramètre n'est pas valable</exception>
        public string CalculTrimPrec(string trim, string an)
        {
            string retour;

            if (!IsInteger(an))
                return null;

            if (trim != "4A" && !IsInteger(trim))
                return null;

            switch (trim)
            {
                case ("4A"):
                    retour = "3A-" + System.Convert.ToString(System.Convert.ToInt32(an) - 1);
                    break;

                case ("1"):
                case ("2"):
                case ("3"):
                    // Example: "3", "2024" gives "2-2024". Quarter "1" gives "0-2024".
                    retour = System.Convert.ToString(System.Convert.ToInt32(trim) - 1) + "-" + an;
                    break;
                case ("0"):
                    // Quarter "0" is returned unchanged with its year.
                    retour = trim + "-" + an;
                    break;
                default:
                    return null;
            }
            return retour;
        }

        /// <summary>
        /// Calcul du mois précédent
        /// </summary>
        /// <param name="mois"></param>
        /// <param name="an"></param>
        /// <returns>mois sous la forme &quot;n°mois - année&quot; </returns>
		/// <exception cref="Exception">levée si le mois en paramètre n'est pas valable</exception>
        public string CalculMoisPrec(string mois, string an)
        {
            string retour;

            if (!IsInteger(an))
                return null;

            if (!IsInteger(mois))
                return null;

            switch (mois)
            {
                case ("01"):
                    // January wraps to December of the previous year. Example: "01", "2024" gives
                    // "12-2023".
                    retour = "12-" + System.Convert.ToString(System.Convert.ToInt32(an) - 1);
                    break;

                case ("02"):
                case ("03"):
                case ("04"):
                case ("05"):
                case ("06"):
                case ("07"):
                case ("08"):
                case ("09"):
                case ("10"):
                case ("11"):
                case ("12"):
                    // The result stays two digits wide. Example: "10", "2024" gives "09-2024".
                    // Only the two-digit forms "02" to "12" match here; "2" falls to the default
                    // and returns null.
                    retour = System.Convert.ToString(System.Convert.ToInt32(mois) - 1).PadLeft(2, '0') + "-" + an;
                    break;
                case ("0"):
                    // Period "0" is returned unchanged with its year, as "0-2024".
                    retour = mois + "-" + an;
                    break;
                default:
                    return null;
            }
            return retour;
        }

        /// <summary>
        /// Récupère la liste des exe et dll d'un répertoire
        /// </summary>
        /// <param name="sPathApp"></param>
        /// <returns>liste des fichier</returns>
        public string[] RecupListDllEtExe(string sPathApp)
        {
            if (Directory.Exists(sPathApp))
            {
                string[] sListFicExe = Directory.GetFiles(sPathApp, "*.exe");
                string[] sListFicDll = Directory.GetFiles(sPathApp, "*.dll");
                string[] sListFic = new string[sListFicExe.Length + sListFicDll.Length];
                // DLLs come first in the result, followed by the executables.
                for (int i = 0; i < sListFicDll.Length; i++)
                {
                    sListFic[i] = sListFicDll[i];
                }

                // The index continues after the DLL entries; the offset maps it back into the exe
                // array.
                for (int i = sListFicDll.Length; i < sListFicExe.Length + sListFicDll.Length; i++)
                {
                    sListFic[i] = sListFicExe[i - sListFicDll.Length];
                }
                // An empty folder yields an empty array.
                return sListFic;
            }
            else
                throw new Exception(" Le repertoire pointe par " + sPathApp + " n'existe pas !");
        }
        /// <summary>
        /// Copier un fichier pour un fichier existant
        /// </summary>
        /// <param name="sNomFicSrc">Fichier source</param>
        /// <param name="sNomFicDest">Fichier Destination</param>
        /// <param name="bAppend">true pour concatener false pour écraser</param>
        public void CopieFicInFic(string sNomFicSrc, string sNomFicDest, bool bAppend)
        {
            // Both files use the system default ANSI code page, so the text is copied line by line
            // in that encoding.
            StreamReader sr = new StreamReader(sNomFicSrc, Encoding.Default);
            StreamWriter sw;
            try { sw = new StreamWriter(sNomFicDest, bAppend, Encoding.Default); }
            catch { sr.Close(); throw; }
            try
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // WriteLine normalises line endings to the platform newline, and a trailing
                    // newline is always written.
                    sw.WriteLine(line);
                }

            }
            catch (Exception e)
            {
                // Only the inner message is kept in the new exception.
                throw new Exception("Une erreur intervient lors de la copie des fichiers :" + e.Message);
            }
            finally
            {
                // Both streams are closed on success and on error. Closing the writer flushes the
                // copied text.
                sr.Close();
                sw.Close();
            }
        }	

    }
}
