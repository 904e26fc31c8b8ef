using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Configuration;

using System.Xml.Serialization;
using System.Text.RegularExpressions;

using System.Linq;
using System.Linq.Expressions;


using QUATEVIA.API.PP.UTILS.BD;

namespace FICHSUP.Fichiers
{
    /// <summary>
    /// Summary description for CFichierText.
    /// </summary>
    public class CFichierText : CFichier
    {
        #region Proprietes
        /// <summary>
        /// Stays null until Open succeeds.
        /// </summary>
        private System.IO.StreamReader sr1;
        public System.IO.StreamReader Reader
        {
            get
            {
                return sr1;
            }
        }
        /// <summary>
        /// After RemplirFichierSep this is the number of rows returned by the query. After
        /// RemplirFichierFixe it is the number of lines actually written, which excludes skipped
        /// rows.
        /// </summary>
        private int _nblig;
        public int nblig
        {
            get
            {
                return _nblig;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new CFichierText.
        /// </summary>
        public CFichierText()
		{
            sr1 = null;
        }
        #endregion
        #region Methods

        /// <summary>
        /// <Synthese>
        /// Ouvre le fichier ( Texte seulement )
        /// </Synthese>
        /// </summary>
        public override void Open()
        {
            if (Exist(FullPath))
            {
                // FileMode.Open requires the file to exist, hence the check just above.
                // Encoding.Default is the system ANSI code page, not UTF-8.
                FileStream fsfichier = new FileStream(FullPath, FileMode.Open);
                sr1 = new System.IO.StreamReader(fsfichier, System.Text.Encoding.Default);
            }
            else
            {
                throw (new System.Exception("Fichier inexistant" + FullPath));
            }
        }

        /// <summary>
        /// <Synthese>
        /// Ferme le fichier ( Texte seulement )
        /// </Synthese>
        /// </summary>
        public override void Fermer()
        {
            if (Exist(FullPath))
                sr1.Close();
            else
            {
                throw (new System.Exception("Fichier Ouvert. Impossible de fermer le fichier" + FullPath));
            }
        }

        /// <summary>
        /// Lit le contenu d'un fichier
        /// </summary>
        /// <returns> Contenu du fichier au format du fichier </returns>
        public override object Lire()
        {
            // Returns the open reader itself rather than its content. Before Open the reader is
            // null, which is not a TextReader, so null is returned.
            if (FicIsTexte(Reader))
            {
                return Reader;
            }
            else
                return null;
        }

        public bool FicIsTexte(object sFic)
        {
            if (sFic is TextReader)
                return true;
            return false;
        }


        /// <summary>
        /// <Synthese>
        /// Replit le fichier texte avec des odnnees contenues dans la base access
        /// </Synthese>
        /// </summary>
        /// <param name="sPathApp"> Chemin de l'application </param>
        /// <param name="fs"> Fichier de sortie </param>
        /// <param name="sNomTable"> Nom de la table </param>
        /// <param name="sCommandString"> Requete d'extraction </param>
        /// <param name="sep"> Delimiteur de champ </param>
        public void RemplirFichierSep(string sPathApp, StreamWriter fs, string sNomTable, string sCommandString, string sep)
        {
            // variables locales
            int i;
            AccesBD _AccesBD = new AccesBD();
            System.Data.DataTable tdatatable;
            bool okreg;
            string vrgtmp = "";
            Regex regex;

            // Verification die la syntaxe des parametres passes par l'appelant
            if (fs == null)//FIN DE TRAITEMENT 
            {
                // The writer is null here, so there is nothing to close. Every later failure
                // closes the caller's writer before throwing.
                throw (new NullReferenceException("Fichier null pas pris en compte "));
            }
            if (sNomTable == null || sNomTable == "")//FIN DE TRAITEMENT 
            {
                fs.Close();
                throw (new System.ArgumentException("Nom de table null pas pris en compte ", sNomTable));
            }
            if (sCommandString == null || sCommandString == "")//FIN DE TRAITEMENT 
            {
                fs.Close();
                throw (new System.ArgumentException("Requete vide pas pris en compte ", sCommandString));
            }
            if (sep == "" || sep == null)//FIN DE TRAITEMENT 
            {
                fs.Close();
                throw (new System.ArgumentException("Format de liste invalide pas pris en compte ", "Format"));
            }

            // The separator must match this pattern before any query is run.
            regex = new Regex("^(;|,|&|\\*)");
            okreg = regex.IsMatch(sep);
            if (!okreg)
            {
                fs.Close();
                throw (new System.ArgumentException("Format de liste invalide pas pris en compte (" + sep + ")" +
                            "1er Caractere de sep : ; , & *", sep)); //FIN DE TRAITEMENT 
            }

            // on recupere un data set avec les enregistrements a extraire
            tdatatable = _AccesBD.doREQ_SEL_DT(sCommandString, sNomTable);
            // A null table is treated as a failure and closes the writer, the same as a bad
            // argument.
            if (tdatatable == null)
            {
                fs.Close();
                throw (new NullReferenceException("Nom de table null pas pris en compte "));//FIN DE TRAITEMENT
            }

            // on recupere le nombre total de lignes pour l'indexation
            // de la boucle
            _nblig = tdatatable.Rows.Count;

            // on boucle sur le nombre de lignes
            for (i = 0; i < nblig; i++)
            {
                // on recupere le numero de la ligne en cours
                DataRow dr = tdatatable.Rows[i];


                // on alimente le fichier texte avec les champs en les separant par 
                // le separateur de liste('sep')
                // EXEMPLE : on recupere chaque ligne final donnera 
                //           dr[0] = 3.03, dr[1] = 12, dr[2] = aaaa
                //           si on a ';' comme separateur tmp = 3.03;12;aaaa en tant que chaine de caracteres
                for (int j = 0; j < tdatatable.Columns.Count; j++)
                {
                    // A separator goes before every column except the first, so 3 columns give 2
                    // separators, e.g. "3.03;12;aaaa".
                    if (j != 0)
                        vrgtmp += sep;
                    vrgtmp += dr[j].ToString();
                }

                fs.WriteLine(vrgtmp);
                // Reset so the next row starts from an empty line.
                vrgtmp = "";
            }

            // Only an empty result closes the writer here. On success the writer stays open for
            // the caller to close.
            if (nblig == 0)
            {
                fs.Close();
                throw (new System.Exception("Aucune donnees"));
            }
        }

        /// <summary>
        /// <Synthese>
        /// Vérifie si le format de finess est correct
        /// </Synthese>
        /// <description>
        /// Cette méthode vérifie si la syntaxe du finess est correcte.
        /// Retour vrai ou faux
        /// </description>
        /// </summary>
        /// <param name="sPathApplication"> Chemin de l'application </param>
        /// <param name="sNumFiness"> Numéro finess </param>
        /// <param name="sAnne"> Numéro de l'année du PMSI </param>
        /// <returns> Vrai ou faux. Retour vrai si le numéro de finess respecte
        /// l'expression régulière </returns>
        public bool VerifFmtFinessSMUR(string sPathApplication, string sNumFiness, string sAnne)
        {
            //Vérifie si le numéro de finess passé en paramètre est au format accepté.
            //<param name="sNumFiness">Numéro finess à vérifier</param>
            //<return>bool - True si c'est correct False sinon</return>
            try
            {
                // Nine letters or digits, rejecting the all-zero value "000000000". Lower case is
                // accepted both before and after ToUpper.
                Regex _FinessRegEx = new Regex(@"^(?![0]{9})[a-zA-Z0-9]{9}$");

                if (_FinessRegEx.IsMatch(sNumFiness.ToUpper()))
                {
                    // The reference file path is the application path followed by the
                    // sPathFinessDat setting, joined without a separator.
                    string _PathControlFiness = sPathApplication + ConfigurationManager.AppSettings["sPathFinessDat"];

                    Quatevia.ControlFiness.CtrlFinessSrv CtrlFinessServiceFIni =
                                                        new Quatevia.ControlFiness.CtrlFinessSrv(_PathControlFiness);
                    // The number is valid only if the reference has at least one entry for it in
                    // the given year with both Mco and Mco_Smur equal to Aucune.
                    var _RaisonSocial =
                    (from datfin in CtrlFinessServiceFIni.RechListFinessParCol(Quatevia.ControlFiness.NomColonne.Finess, sNumFiness)
                    where datfin.Mco == Outils.Mco.Aucune
                            && datfin.Mco_Smur == Outils.Mco.Aucune
                            && datfin.Annee == sAnne
                    select datfin).ToList();

                    if (_RaisonSocial.Count() == 0) return false;
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception, including a null number or a missing setting, counts as invalid,
                // so the row is skipped rather than stopping the export.
                return false;
            }
        }

        /// <summary>
        /// Same format check as the overload above, applied to the SMUR number. The PMSI number is
        /// used only to find the linked establishments.
        /// </summary>
        public bool VerifFmtFinessSMUR(string sPathApplication, string sNumFinesspmsi, string sNumFinesssmur, string sAnne)
        {
            //Vérifie si le numéro de finess passé en paramètre est au format accepté.
            //<param name="sNumFiness">Numéro finess à vérifier</param>
            //<return>bool - True si c'est correct False sinon</return>
            try
            {
                Regex _FinessRegEx = new Regex(@"^(?![0]{9})[a-zA-Z0-9]{9}$");

                if (_FinessRegEx.IsMatch(sNumFinesssmur.ToUpper()))
                {
                    string _PathControlFiness = sPathApplication + ConfigurationManager.AppSettings["sPathFinessDat"];

                    Quatevia.ControlFiness.CtrlFinessSrv CtrlFinessServiceFIni =
                                                        new Quatevia.ControlFiness.CtrlFinessSrv(_PathControlFiness);

                    // Lists the establishment numbers recorded under the PMSI number for the year.
                    // The SMUR number must be one of them.
                    var _FinessPmsi = from finpmsi in CtrlFinessServiceFIni.RechListFinessParCol(
                                                                            Quatevia.ControlFiness.NomColonne.Mco,
                                                                            sNumFinesspmsi)
                                      where finpmsi.Mco == Outils.Mco.Aucune
                                            && finpmsi.Annee == sAnne
                                      select finpmsi.NoFinessEta;

                    // Distinct avoids checking the same establishment twice. The match is exact
                    // and case-sensitive, unlike the upper-cased format check.
                    var _Finess = _FinessPmsi.Distinct();


                    foreach (String sFiness in _Finess)
                    {
                        if (sFiness == sNumFinesssmur)
                        {
                            var _RaisonSocial =
                            from datfin in CtrlFinessServiceFIni.RechListFinessParCol(Quatevia.ControlFiness.NomColonne.Finess,
                                                                                     sNumFinesssmur)
                            where datfin.Mco == Outils.Mco.Aucune
                                    && datfin.Mco_Smur == Outils.Mco.Aucune
                                    && datfin.Annee == sAnne
                            select datfin;

                            if (_RaisonSocial.Count() == 0) return false;
                            return true;
                        }
                    }

                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// <Synthese>
        /// Remplit le fichier avec des donnees contenues dans la base access
        /// </Synthese>
        /// </summary>
        /// <param name="sPathApp"> Chemin de l'application </param>
        /// <param name="fs"> Fichier de sortie </param>
        /// <param name="sNomTable"> Nom de la table </param>
        /// <param name="sCommandString"> Requete d'extraction </param>
        /// <param name="tTailles"> Tailles des champs </param>
        /// <param name="posdeb"> Indice d'index permetant de recuperer les donnees en fonction d'un nom de colonne </param>
        public void RemplirFichierFixe(string sPathApp, StreamWriter fs, string sNomTable, string sCommandString, int[] tTailles, int posdeb)
        {
            // variables locales
            int i;
            AccesBD _AccesBD = new AccesBD();
            System.Data.DataTable tdatatable;
            string vrgtmp = "";
            int nbrecords = 0; // utilise pour bcle du datatable
                               // car apres test de validité du numero de finess si le finess 
                               // n'est pas valide on ne l'inscrit pas dans le .ok 
                               // ce qui ne permet pas au nbligye d'etre accurate !

            // Verification die la syntaxe des parametres passes par l'appelant
            if (fs == null)
            {
                throw (new NullReferenceException("Fichier null pas pris en compte "));
            }
            if (sNomTable == null || sNomTable == "")
            {
                fs.Close();
                throw (new System.ArgumentException("Nom de table null pas pris en compte ", sNomTable));
            }
            if (sCommandString == null || sCommandString == "")
            {
                fs.Close();
                throw (new System.ArgumentException("Requete vide pas pris en compte ", sCommandString));
            }
            // on recupere un data set avec les enregistrements a extraire

            tdatatable = _AccesBD.doREQ_SEL_DT(sCommandString, sNomTable);
            if (tdatatable == null)
            {
                fs.Close();
                throw (new NullReferenceException("Nom de table null pas pris en compte "));
            }

            // on recupere le nombre total de lignes pour l'indexation
            // de la boucle
            _nblig = tdatatable.Rows.Count;

            // on boucle sur le nombre de lignes
            for (i = 0; i < nblig; i++)
            {
                // on recupere le numero de la ligne en cours
                DataRow dr = tdatatable.Rows[i];
                //Parcourir CL2 (en partant de c25=règle de gestion) et vérifer que le n° FINESS est valide. Si non valide, pas de création de ligne fixe pour ce pointeur.

                if (dr[2].ToString() == "AI")
                {
                    // Only rows whose column 2 is "AI" are checked. Column 1 is passed as the PMSI
                    // number, column 5 as the SMUR number and column 3 as the year.
                    if (!VerifFmtFinessSMUR(sPathApp, dr[1].ToString(), dr[5].ToString(), dr[3].ToString()))
                    {
                        // si le finess n'est pas valide on ne l'inscrit pas dans le fichier ok

                        // on incremente rien car les enregistrements en erreur
                        // ne sont pas inscrits dans le fichier
                        continue;
                    }
                }
                // on alimente le fichier texte avec les champs en les separant par 
                // la taille de chacun d'entre eux 
                // EXEMPLE : on recupere chaque ligne final donnera 
                //           dr[0] = 3.03, dr[1] = 12, dr[2] = aaaa
                //           tmp aura une longueur de 10 avec le cadrage à gauche et à
                //           droite si la ligne est une ligne numerique
                for (int j = posdeb; j < tdatatable.Columns.Count; j++)
                {
                    if (tdatatable.Columns[j].DataType.FullName == "System.String")
                    {
                        // Text is left-aligned. Padding never truncates, so a value longer than
                        // its width makes the whole line longer and shifts every following field.
                        vrgtmp += dr[j].ToString().PadRight(tTailles[j - posdeb]);
                    }
                    else if (tdatatable.Columns[j].DataType.FullName == "System.Decimal")
                    {
                        if (j == 0)
                        {
                            // Reachable only when posdeb is 0, and then tTailles[j] and tTailles[j
                            // - posdeb] are the same entry. Zero fill means 42 with width 5 gives
                            // "00042".
                            vrgtmp += dr[j].ToString().PadLeft(tTailles[j], '0');
                        }
                        else
                        {
                            // on cadre la valeur a droite, utile car le lecteur attend  
                            // des chaines de tailles fixes
                            vrgtmp += dr[j].ToString().PadLeft(tTailles[j - posdeb]);

                        }
                    }
                    else
                        throw new Exception("Cast impossible des champs composant la table");
                }

                // For the ME table this date text is replaced anywhere it appears in the built
                // line.
                if (sNomTable == IFichsup.sNOM_TBL_ME)
                    vrgtmp = vrgtmp.Replace("02/01/2009", "02/01/1900");

                fs.WriteLine(vrgtmp);
                nbrecords++;
                vrgtmp = "";

            }

            // on remet le bon nombre de lignes apres avoir supprimer les enregistrements
            // ayant un finess non valide
            _nblig = nbrecords;

        }


        // ### METHODES POUR LE FICHIER POINTEUR ME
        /// <summary>
        /// <Synthese>
        /// Remplace le contenu du mois d'extraction dans le nom du ficiher
        /// utilisée pour le pointeur ME et le Rapport associé
        /// </Synthese>
        /// </summary>
        /// <param name="sNomFicIn">    Nom du fichier à controler </param>
        /// <param name="sNomFicOut">   Nom du fichier à contruire </param>
        public void RemplaceMoisFichier(string sNomFicIn, string sNomFicOut)
        {
            // Both files use the system ANSI code page. The output file is overwritten, not
            // appended to.
            // Both files are closed even when a line or the disk fails.
            using (StreamReader srme = new StreamReader(sNomFicIn, System.Text.Encoding.Default))
            using (StreamWriter swmenew = new StreamWriter(sNomFicOut, false, System.Text.Encoding.Default))
            {
                String sLignecur = "";
                String sLigneFin = "";
                // on lit les enregistrement ME en remplacant la date de l'extraction 

                while ((sLignecur = srme.ReadLine()) != null)
                {
                    // Characters 16 and 17 (0-based) are replaced with "02" and the rest of the line
                    // is kept. For example, "AAAAAAAAAAAAAAAA11XYZ" becomes "AAAAAAAAAAAAAAAA02XYZ". A
                    // line shorter than 18 characters throws ArgumentOutOfRangeException.
                    sLigneFin = sLignecur.Substring(0, 16) + "02" + sLignecur.Substring(18, sLignecur.Length - 18);
                    swmenew.WriteLine(sLigneFin);
                }
                srme.Close();
                swmenew.Close();
            }
        }


        #endregion
    }
}
