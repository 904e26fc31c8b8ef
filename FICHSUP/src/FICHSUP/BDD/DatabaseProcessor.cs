using System;
using System.Text;
using System.IO;
using System.Configuration;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;
using System.Resources;
using System.Xml.Schema;



namespace FICHSUP.BDD
{
    /// <summary>
    /// DatabaseProcessor : classe générique de traitements sur BDD
    /// </summary>
    /// <remarks> 
    /// R0 28/12/2007 cree
    /// </remarks>
    public class DatabaseProcessor
    {
        string sApplication;
        string sReptmp;
        // objet de la classe d'accès base de donnnées
        QUATEVIA.API.PP.UTILS.BD.AccesBD mAcBD;

        #region Controleur
        /// <summary>
        /// constructeur
        /// </summary>
        /// <param name="oAcBD">objet d'accès à la base de données</param>
        public DatabaseProcessor(QUATEVIA.API.PP.UTILS.BD.AccesBD oAcBD)
        {
            this.mAcBD = oAcBD;
            FileInfo fdest = new FileInfo(Application.ExecutablePath);
            sApplication = fdest.DirectoryName;

            // RepertoireTravail replaces the ApplicationData fallback whenever it is not null,
            // even when it is an empty string; sReptmp then has no folder part.
            if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail != null)
                sReptmp = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail.ToString();
            else
                sReptmp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CpeeIDF\TMP";
        }
        #endregion

        #region methodes publiques

        #region INSERER VALEURS PAR DEFAUT DANS TABLES VIDES

        /// <summary>
        /// Methode : MAJChampsNull permet de remplir une table avec des valeurs par défaut
        /// </summary>
        /// <param name="sPathApp">Chemin de l'application</param>
        /// <param name="sNomTable">Nom de la table</param>
        /// <param name="sNomRefFmt">Nom du fichier de référence format</param>
        /// <param name="sNomTableFmt">Nom de la table de référence format</param>
        /// <param name="postaille">Position de la valeur dans la table de ref</param>
        /// <param name="sKey">Clef de table à ne pas modifier</param>
        /// <remarks> 
        /// R0 28/12/2007 cree
        /// </remarks>
        public void MAJChampsNull(string sPathApp, string sNomTable, string sNomRefFmt, string sNomTableFmt, int postaille, string sKey)
        {
            string sReq;
            FICHSUP.Format.FormatChecker oFmt = new FICHSUP.Format.FormatChecker();
            FICHSUP.metier.CFonctions oFonc = new FICHSUP.metier.CFonctions();

            //test si parametres
            if (sPathApp == "" || sPathApp == null)
            {
                throw new System.NullReferenceException("MAJChampsNull: Le parametre shemin de l'application est null");
            }
            //test si parametres
            if (sNomTable == null || sNomTable == "")
            {
                throw new System.NullReferenceException("MAJChampsNull: Le parametre nom de la table est null");
            }
            if (sNomTableFmt == null || sNomTableFmt == "")
            {
                throw new System.NullReferenceException("MAJChampsNull: Le parametre nom de la table est null");
            }
            if (!File.Exists(sNomRefFmt))
            {
                throw new System.IO.FileNotFoundException("Le fichier nom est introuvable", sNomRefFmt);
            }
            if (postaille < 0)
            {
                throw new System.ArgumentException("MAJChampsNull: postaille doit etre supérieur ou égal à 0");
            }


            DataTable dTableRef = oFmt.ReadXmlToDatatable(sNomRefFmt, sNomTableFmt);
            if (dTableRef == null)
            {
                throw new System.NullReferenceException("MAJChampsNull: Problème lors de la récupération de la table de référence :" +sNomRefFmt);
            }

            // The table is read whole only to get its column types; all of its rows are loaded for
            // that.
            sReq = "SELECT * FROM " + sNomTable;
            DataTable dTable = mAcBD.doREQ_SEL_DT(sReq, sNomTable);
            if (dTable == null)
            {
                throw new System.NullReferenceException("Le parametre nom de la table à recupérer " + sNomTable);
            }

            foreach (DataColumn dCol in dTable.Columns)
            {
                // Decimal columns receive the default read from the reference table row of the
                // same ordinal, so the reference rows must follow the column order of sNomTable; a
                // table with more columns than reference rows fails on Rows[dCol.Ordinal].
                if (dCol.DataType.FullName == "System.Decimal")
                {
                    sReq = "UPDATE " + sNomTable +
                        " SET " + dCol.ColumnName + " = " + dTableRef.Rows[dCol.Ordinal][postaille].ToString() +
                        " WHERE " + dCol.ColumnName + " IS NULL ";

                    if (!mAcBD.doREQ_ACT(sReq))
                        throw new System.Exception("Erreur dans la mise à jour de " + sNomTable);
                }

                // String columns get '' wherever they are NULL; columns of any other type are left
                // untouched.
                if (dCol.DataType.FullName == "System.String")
                {
                    // Only string columns honour sKey; a decimal column with the same name is
                    // still filled above.
                    if (dCol.ColumnName == sKey && sKey != null)
                        continue;

                    sReq = "UPDATE " + sNomTable +
                           " SET " + dCol.ColumnName + " = '' " +
                           " WHERE " + dCol.ColumnName + " IS NULL ";

                    if (!mAcBD.doREQ_ACT(sReq))
                        throw new System.Exception("Erreur dans la mise à jour de " + sNomTable);
                }
            }

        }
        #endregion - INSERER VALEURS PAR DEFAUT DANS TABLES VIDES

        #region COPIE DATA VERS BDD

        /// <summary>
        /// CopieDataToBDD
        /// </summary>
        /// <param name="sPathApp">chemin de l'application</param>
        /// <param name="sVar">le nom de la variable (exple 'REPART')</param>
        /// <param name="sData">la valeur de la variable en question</param>
        /// <remarks>
        /// R0 : 22/01/2008 créé
        /// </remarks>
        public void CopieDataToBDD(string sPathApp, string sVar, string sData)
        {
            string sReq;
            // Zero matching CODVAR rows is not treated as an error, provided doREQ_ACT reports
            // success.
            sReq = " UPDATE VARSTRUCT SET VALEUR = '" + EchapperValeur(sData) + "' " +
                    " WHERE CODVAR = '" + EchapperValeur(sVar) + "' ";
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("  ==>  Erreur dans la requete SQL!!!!!!  ");
        }

        /// <summary>
        /// Methode : RechBDDParamByNom recupère une valeur en base grâce à son nom
        /// </summary>
        /// <param name="sPathApp">Chemin de l'application</param>
        /// <param name="sNom">Nom du paramètre recherché</param>
        /// <remarks> 
        /// R0 28/12/2007 cree
        /// </remarks>
        public string RechBDDParamByNom(string sPathApp, string sNom)
        {
            DataTable oDT = mAcBD.doREQ_SEL_DT("SELECT VALEUR FROM VARSTRUCT WHERE CODVAR = '" + EchapperValeur(sNom) + "' ", "VARSTRUCT");
            // A null result means the query failed; a missing variable comes back as zero rows,
            // handled just below.
            if (oDT == null)
                throw new System.Exception("Aucune variable en table :" + sNom + "ABANDON");

            // Exactly one row is required; zero rows also take this branch, whose message speaks
            // of several variables.
            if (oDT.Rows.Count == 1)
                return oDT.Rows[0][0].ToString();
            else
                throw new System.Exception("Plusieurs variables en table :" + sNom + "ABANDON");

        }

        /// <summary>
        /// Methode : RechBDDParamByNom recupère une valeur en base grâce à son nom
        /// </summary>
        /// <param name="sNom">Nom du paramètre recherché</param>
        /// <remarks> 
        /// R0 28/12/2007 cree
        /// </remarks>
        public string RechBDDParamByNom(string sNom)
        {
            DataTable oDT = mAcBD.doREQ_SEL_DT("SELECT VALEUR FROM VARSTRUCT WHERE CODVAR = '" + EchapperValeur(sNom) + "' ", "VARSTRUCT");
            if (oDT == null)
                throw new System.Exception("Aucune variable en table :" + sNom + "ABANDON");

            if (oDT.Rows.Count == 1)
                return oDT.Rows[0][0].ToString();
            else
                throw new System.Exception("Plusieurs variables en table :" + sNom + "ABANDON");

        }
        #endregion

        #region COPIE DATA VERS BDD
        /// <summary>
        /// CopieDataToBDD
        /// </summary>
        /// <param name="sVar">le nom de la variable (exple 'REPART')</param>
        /// <param name="sData">la valeur de la variable en question</param>
        /// <remarks>
        /// R0 : 22/01/2008 créé
        /// </remarks>
        public void CopieDataToBDD(string sVar, string sData)
        {
            string sReq;
            sReq = " UPDATE VARSTRUCT SET VALEUR = '" + EchapperValeur(sData) + "' " +
                    " WHERE CODVAR = '" + EchapperValeur(sVar) + "' ";
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("  ==>  Erreur dans la requete SQL!!!!!!  ");
        }

        /// <summary>
        /// Double les apostrophes d'une valeur placée entre quotes dans une requête
        /// </summary>
        /// <param name="sValeur">la valeur à protéger</param>
        /// <returns>la valeur protégée</returns>
        private static string EchapperValeur(string sValeur)
        {
            // Doubling single quotes keeps a value between quotes as one SQL literal; for example
            // O'Neil becomes O''Neil. Null passes through as null and then concatenates as
            // nothing.
            return sValeur == null ? null : sValeur.Replace("'", "''");
        }

        #endregion

        #region IMPORTER FICHIER DANS TABLES

        #region INTERIEUR
        /// <summary>
        /// Methode : IntegFic permet d'integrer un fichier dans une base
        /// </summary>
        /// <param name="sPathApp">Chemin du répertoire de l'executable</param>
        /// <param name="sFicImp">Fichier d'import</param>
        /// <param name="tChamps">Champs calculés à ajouter pour l'intégration en base</param>
        /// <param name="tFic">Tableau des fichiers à importer</param>
        /// <param name="tFicFmt">Tableau des fichiers de format correspond à tFic</param>
        /// <param name="tNomTables">Tableau de noms de table à creer</param>
        /// <param name="sep">separation de champs dans les fichiers :
        ///     Valeurs possibles : 
        ///     '\t'  = tabulation;  ' ' = espace; ';'; ','; '\n' = entrée par param
        ///  <b>'\n'  = Pour les fichiers positionnels (taille de fichier fixe)</b></param>
        /// <remarks> 
        /// R0 07/01/2008 cree
        /// R0 28/01/2008 Ajout paramètre AddIdent : Ajouter identificais RAPSS automatiquement et périodes 0000
        /// </remarks>
        private void IntegFic(string sPathApp, string sFicImp,
                                string[] tChamps, string[] tFic, string[] tFicFmt, string[] tNomTables, string sRepTravail, string sep, bool AddIdent)
        {
            string sNomFicFmt; string sNomTable; string sNomFic; string sNomFicImport; string sNomTableFmt; string sNomFicCourt;
            FICHSUP.Fichiers.CFichierXml oConvertXml = new FICHSUP.Fichiers.CFichierXml();
            
            if (sRepTravail == "" || sRepTravail == null)
            {
                throw new System.ArgumentException("IntegDonneesBDD: Le repertoire de travail indiqué est incorrecte !", sRepTravail);
            }
            if (!Directory.Exists(sRepTravail))
            {
                throw new System.ArgumentException("IntegDonneesBDD: Le repertoire de travail indiqué est incorrecte !", sRepTravail);
            }

            if (tChamps == null)
            {
                throw new System.NullReferenceException("IntegDonneesBDD: le tableau de champs à remplir est null");
            }

            if (tFic == null)
            {
                throw new System.NullReferenceException("IntegDonneesBDD: le tableau des noms de fichiers à importer est null");
            }

            if (tFicFmt == null)
            {
                throw new System.NullReferenceException("IntegDonneesBDD: le tableau des noms de fichiers de format est null");
            }

            if (tNomTables == null)
            {
                throw new System.NullReferenceException("IntegDonneesBDD: le tableau des noms de tables à creer est null");
            }
            #region TESTER FICHIERS ENTREE
            foreach (string sChaine in tChamps)
            {
                if (sChaine == "" || sChaine == null)
                {
                    throw new System.ArgumentException("IntegDonneesBDD: Le tableau des champs contient un nom de fichier incorrect !", sChaine + " est incorrecte !");
                }
            }

            //controle fichier à importer
            foreach (string sFichier in tFic)
            {
                if (sFichier == "" || sFichier == null)
                {
                    throw new System.ArgumentException("IntegDonneesBDD:Le tableau des noms de fichiers à importer contient un nom de fichier incorrect !", sFichier);
                }
                if (!File.Exists(sFichier))
                {
                    throw new System.ArgumentException("IntegDonneesBDD: Le fichier à importer indiqué est introuvable", sFichier);
                }
            }

            //control fichier de format
            foreach (string sFichier in tFicFmt)
            {
                if (sFichier == "" || sFichier == null)
                {
                    throw new System.ArgumentException("IntegDonneesBDD: Le tableau des noms de fichiers de format contient un nom de fichier incorrect !", sFichier);
                }
                if (!File.Exists(sFichier))
                {
                    throw new System.ArgumentException("IntegDonneesBDD: Le fichier de format indiqué est introuvable", sFichier);
                }
            }
            #endregion - TESTER FICHIERS ENTREE

            try
            {
                //import des fichiers
                for (int iBcl = 0; iBcl < tChamps.Length; iBcl++)
                {
                    sNomTable = tChamps[iBcl];
                    sNomFic = tFic[iBcl];
                    sNomFicFmt = tFicFmt[iBcl];
                    sNomTableFmt = tNomTables[iBcl];

                    // The format file is chosen by its kind: an XML format uses the table named in
                    // tNomTables, while the ';' text format uses only the file.
                    if (oConvertXml.PathFicIsXml(sNomFicFmt))
                        XmlToSchemaIni(sPathApp, sNomFic, sep, sNomFicFmt, sNomTableFmt);
                    else
                        SchemaIni(sPathApp, sNomFic, sep, sNomFicFmt);

                    // copie du fichier à importer
                    sNomFicCourt = sNomFic.Substring(sNomFic.LastIndexOf(@"\") + 1, sNomFic.Length - sNomFic.LastIndexOf(@"\") - 1);
                    // The short file name is appended to sReptmp plus the sNomFicIn setting; that
                    // path must match the directory given to the schema files so that the import
                    // finds the file and its schema side by side.
                    sNomFicImport = sReptmp + ConfigurationManager.AppSettings["sNomFicIn"]
                                    + @"\" + sNomFicCourt;


                    // An existing copy is reused rather than overwritten; ImportFicBDD empties the
                    // directory beforehand so that a stale file is not imported.
                    if (!File.Exists(sNomFicImport))
                    {
                        File.Copy(sNomFic, sNomFicImport);
                    }

                    if (!mAcBD.ImporterFichier(sNomFicImport, sNomTable, 1))
                    {
                        throw new System.Exception(" Erreur dans l'import du fichier" + sNomFic);
                    }

                    // Ajouter identificatuers
                    if (sNomTable == "REF_PMSI")
                    {
                        //DelIdentREF
                        mAcBD.doREQ_ACT("  TRUNCATE TABLE " + sNomTable + "_ID");

                        //Remplacer FG = 0
                        mAcBD.doREQ_ACT("UPDATE " + sNomTable + " SET FG = '0'");
                    }

                    
                    if (AddIdent)
                    {
                        mAcBD.doREQ_ACT(" UPDATE " + sNomTable  +  " SET DTE_MOIS = '0000'");
                    }
                }
            }
            catch (ArgumentException)
            {
                throw new System.Exception("Les fichiers d'import ne sont pas tjs conformes à leur format !!");
            }
            catch (NullReferenceException)
            {
                throw new System.Exception("Les fichiers d'import ne sont pas tjs conformes à leur format !!");
            }
        }
	
		/// <summary>
        /// SchemaIni Gen/PMSI
        /// </summary>
        /// <param name="sNomFic">Nom du fichier à transformer</param>
        /// <param name="sep">Separateur de champ : ';' par example</param>
        /// <param name="sFicFmt">Fichier de format format hospidiag séparé par ';'
        /// shema de format : col1 = IdChp ; col2 = si 0 charactères sinon, longueur charactères ; col3 = Type ; col3 = diag
        /// </param>
        public void SchemaIni(string sPathApplication, string sNomFic, string sep, string sFicFmt)
        {
            string sLigneFmt; string sNomCol; string sTypeCol; string sLargeurCol;

            string cNomIni = sPathApplication + ConfigurationManager.AppSettings["cNomIni"];
            // The file name is derived before the null checks below; a null sNomFic throws
            // NullReferenceException here, not the ArgumentException below.
            string sNomCsv = sNomFic.Substring(sNomFic.LastIndexOf(@"\") + 1, sNomFic.Length - sNomFic.LastIndexOf(@"\") - 1);
            //Controle nomFichier
            if (sNomFic == "" || sNomFic == null)
            {
                throw new System.ArgumentException("CSVtoSchema : le nom %de fichier saisi est null ou vide", sNomFic);
            }
            if (!File.Exists(sNomFic))
            {
                throw new System.ArgumentException("CSVtoSchema : Le fichier saisi est introuvable :", sNomFic);
            }

            // The input file is opened only to be closed in finally; FileMode.Open makes it fail
            // early when the file is missing or locked.
            FileStream fIn = new System.IO.FileStream(sNomFic, System.IO.FileMode.Open);
            StreamReader sIn = new System.IO.StreamReader(fIn, System.Text.Encoding.Default);

            StreamReader sFmtIn = null;
            StreamWriter sOut = null;

            try
            {
                FileStream fFmtIn = new System.IO.FileStream(sFicFmt, System.IO.FileMode.Open);
                sFmtIn = new System.IO.StreamReader(fFmtIn, System.Text.Encoding.Default);

                //ouverture du fichier de sortie
                sOut = new System.IO.StreamWriter(cNomIni, false, System.Text.Encoding.Default);

                sOut.WriteLine("[" + sNomCsv + "]");
                sOut.WriteLine("ColNameHeader = FALSE");

                // A null sep selects fixed-width; any other value, including "\n", writes
                // Delimited with that character.
                if (sep != null)
                    sOut.WriteLine("Format = Delimited" + @"(" + sep + ")");
                else
                    sOut.WriteLine("Format = FixedLength");

                sOut.WriteLine("TextDelimiter=none");
                sOut.WriteLine("MaxScanRows=0");

                int iBcl = 0;
                do
                {
                    sLigneFmt = sFmtIn.ReadLine();
                    if (sLigneFmt != null)
                    {
                        sNomCol = sLigneFmt.Split(new char[] { ';' })[0];
                        // A format line with exactly 4 fields takes its type from field 3; any
                        // other count defaults to Numeric. Field 2 gives the width, so a line with
                        // fewer than 3 fields fails.
                        if (sLigneFmt.Split(new char[] { ';' }).Length == 4)
                            sTypeCol = sLigneFmt.Split(new char[] { ';' })[3];
                        else
                            sTypeCol = "Numeric";
                        sLargeurCol = sLigneFmt.Split(new char[] { ';' })[2];

                        iBcl = iBcl + 1;
                        sOut.WriteLine("Col" + iBcl + "=" + sNomCol + "     " + sTypeCol
                            + " " + "Width" + "  " + sLargeurCol);
                    }
                }
                while (sLigneFmt != null);

                if (!File.Exists(cNomIni))
                {
                    throw new System.Exception("  ==> impossible de reconstituer le fichier");
                }
            }
            catch 
            {
                throw new System.Exception("  ==>  Erreur dans le traitement du module SchemaIni!!!!!!  ");
            }
            finally
            {
                sIn.Close();
                if (sFmtIn != null) sFmtIn.Close();
                if (sOut != null) sOut.Close();
            }
        }
        
        /// <summary>
        /// Xml to schema.ini
        /// </summary>
        /// <param name="sNomFic">Le fichier à convertir en fichier schema.ini</param>
        /// <param name="sep">la séparation de champs dans le fichier
        ///     Valeurs possibles : 
        ///     '\t'  = tabulation;  ' ' = espace; ';'; ','; '\n' = entrée par param
        ///     '\n'  = Pour les fichiers positionnels (taille de fichier fixe)</param>
        ///  <param name="sFicFmtXml">Fichier xml de format hospidiag séparé par ';'</param>
        ///  * shema de format XML de hospidiag: NIR;;;T;18
        ///  <param name="sNomTable">Nom de la table dans laquelle on va prendre le shema de format</param>
        public void XmlToSchemaIni(string sPathApplication, string sNomFic, string sep, string sFicFmtXml, string sNomTable)
        {
            // This path uses sReptmp, while SchemaIni uses sPathApplication, so the two methods
            // write the schema file into different directories.
            string cNomIni = sReptmp + ConfigurationManager.AppSettings["cNomIni"];
            string sNomCsv = sNomFic.Substring(sNomFic.LastIndexOf(@"\") + 1, sNomFic.Length - sNomFic.LastIndexOf(@"\") - 1);

            //Controle nomFichier
            if (sNomFic == "" || sNomFic == null)
            {
                throw new System.ArgumentException("CSVtoSchema : le nom %de fichier saisi est null ou vide", sNomFic);
            }
            if (!File.Exists(sNomFic))
            {
                throw new System.ArgumentException("CSVtoSchema : Le fichier saisi est introuvable :", sNomFic);
            }

            FileStream fIn = new System.IO.FileStream(sNomFic, System.IO.FileMode.Open);
            StreamReader sIn = new System.IO.StreamReader(fIn, System.Text.Encoding.Default);

            FICHSUP.Format.FormatChecker oFmt = new FICHSUP.Format.FormatChecker();
            StreamWriter sOut = null;

            try
            {
                DataTable dtChampsDef = oFmt.ReadXmlToDatatable(sFicFmtXml, sNomTable);

                //ouverture du fichier de sortie
                sOut = new System.IO.StreamWriter(cNomIni, false, System.Text.Encoding.Default);

                sOut.WriteLine("[" + sNomCsv + "]");
                sOut.WriteLine("ColNameHeader = FALSE");

                if (sep != null)
                    sOut.WriteLine("Format = Delimited" + @"(" + sep + ")");
                else
                    sOut.WriteLine("Format = FixedLength");

                sOut.WriteLine("TextDelimiter=none");
                sOut.WriteLine("MaxScanRows=0");

                int iBcl = 0;
                // A null dtChampsDef fails here and is reported through the generic error below.
                foreach (DataRow drchp in dtChampsDef.Rows)
                {
                    iBcl = iBcl + 1;
                    sOut.WriteLine("Col" + iBcl + "=" + drchp["Nom"].ToString() + "     " 
                                    + drchp["TYP"].ToString()
                                    + " " + "Width" + "  " + drchp["LONG"].ToString());
                }

                if (!File.Exists(cNomIni))
                {
                    throw new System.Exception("  ==> impossible de reconstituer le fichier");
                }
            }
            catch
            {
                throw new System.Exception("  ==>  Erreur dans le traitement du module SchemaIni!!!!!!  ");
            }
            finally
            {
                sIn.Close();
                if (sOut != null) sOut.Close();
            }
        }
        #endregion - INTERIEUR

        #region EXPORTATION
        /// <summary>
        /// Methode : ImportFicBDD permet d'integrer un fichier dans une base
        /// </summary>
        /// <param name="sPathApplication">Chemin du répertoire de l'executable</param>
        /// <param name="tChamps">Champs calculés à ajouter pour l'intégration en base</param>
        /// <param name="tFic">Tableau des fichiers à importer</param>
        /// <param name="tFicFmt">Tableau des fichiers de format correspond à tFic</param>
        /// <param name="tNomTables">Tableau de noms de table à creer</param>
        /// <param name="sep">separation de champs dans les fichiers :
        ///     Valeurs possibles : 
        ///     '\t'  = tabulation;  ' ' = espace; ';'; ','; '\n' = entrée par param
        ///  <b>'\n'  = Pour les fichiers positionnels (taille de fichier fixe)</b></param>
        /// <remarks> 
        /// R0 07/01/2008 cree
        /// </remarks>
        public void ImportFicBDD(string sPathApplication,
                                    string[] tChamps, string[] tFic, string[] tFicFmt, string[] tNomTables, string sep)
        {
            string sFicImp = sPathApplication + ConfigurationManager.AppSettings["cNomFicImp"];
            string sRepertoireTempo = sReptmp + ConfigurationManager.AppSettings["sNomFicIn"];
            FICHSUP.metier.CFonctions Fonctions = new FICHSUP.metier.CFonctions();
            foreach (string sFichier in tFic)
            {
                if (!File.Exists(sFichier))
                {
                    throw new System.ArgumentException("Le fichier à importer indiqué est introuvable", sFichier);
                }
            }

            foreach (string sFichier in tFicFmt)
            {
                if (!File.Exists(sFichier))
                {
                    throw new System.ArgumentException("Le fichier à importer indiqué est introuvable", sFichier);
                }
            }

            if (tNomTables == null)
            {
                throw new System.NullReferenceException("Le tableau des noms de tables est à null pour ne sait quelle raison !!!");
            }

            //reinitialiser le repertoir de travail
            Fonctions.ReinitDir(sRepertoireTempo);

            //remplissage
            IntegFic(sPathApplication, sFicImp, tChamps, tFic, tFicFmt, tNomTables, sRepertoireTempo, sep, false);

            //suppresion du répertoire temporaire
            if (!Fonctions.DeleteFolder(sRepertoireTempo))
            {
                throw new System.Exception("Erreur lors de la suppresion du repertoire !!!!");
            }
        }
        #endregion - EXPORTATION

        #endregion - IMPORTER FICHIER DANS TABLES
        #region REQUETES SQL

        #region REQUETES REGROUP
        /// <summary>
        /// ReqRegrpt
        /// </summary>
        /// <param name="TableNames">tableau de chaine de caractères</param>
        /// <param name="iNbEnr">boucle pour recupérer les champs</param>
        /// <param name="sNomTable">Nom de la table à creer ou à insérer les valeurs</param>
        /// <returns></returns>
        public string ReqRegrpt(string[] TableNames, int iNbEnr, string sNomTable, int posdepart, int lim)
        {
            string sReq = "SELECT ";

            // Columns from posdepart to lim are emitted as plain grouping columns; every column
            // after lim becomes an aggregate or a constant. The same range is repeated in GROUP BY
            // below so that the SELECT stays valid.
            for (int i = posdepart; i < iNbEnr; i++)
            {
                // The separator is added before each item after the first, in both branches.
                if(i > posdepart)
                    sReq += ", ";
                
                if (i <= lim)
                {
                    sReq += TableNames[i];
                }
                else
                {
                    if (TableNames[i] == "AN")
                    {
                        // AN is replaced by the constant '9999' rather than summed, so the
                        // aggregated rows carry a single year marker.
                        sReq = sReq + "'9999'" + " AS " + TableNames[i];
                    }
                    else if ((TableNames[i] == "NBR" && iNbEnr > 7))
                    {
                        // With more than 7 fields, NBR is summed together with the column two
                        // places further on; with exactly 7, with the next column. The index i + 2
                        // or i + 1 must stay below TableNames.Length.
                        sReq = sReq + "SUM(" + TableNames[i] + ") AS " + TableNames[i] + " , SUM(" + TableNames[i + 2] + ") AS " + TableNames[i + 2] + " ";
                    }
                    else if ((TableNames[i] == "NBR" && iNbEnr == 7))
                    {
                        sReq = sReq + "SUM(" + TableNames[i] + ") AS " + TableNames[i] + " , SUM(" + TableNames[i + 1] + ") AS " + TableNames[i + 1] + " ";
                    }
                    else
                        sReq = sReq + "SUM(" + TableNames[i] + ") AS " + TableNames[i];
                }
            }
            // MLHONO and MLHONOA6 are always summed, whatever TableNames holds, so sNomTable must
            // contain both columns.
            sReq = sReq + " ,SUM(MLHONO) AS TOTHONO, SUM(MLHONOA6) AS TOTHONOA6 ";
            sReq = sReq + " FROM " + sNomTable + " GROUP BY ";

            // GROUP BY covers posdepart..lim inclusive, the same columns as the plain part of the
            // SELECT; when lim < posdepart the clause stays empty.
            for (int i = posdepart; i <= lim; i++)
            {
                if (i > posdepart)
                    sReq += ", ";
                
                sReq += TableNames[i];
            }

            return sReq;
        }
        #endregion - REQUETES REGROUP

        #region VERIFICATION VALEUR MAX SOUS REQ
        /// <summary>
        /// ReqVerifValMax
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="TableSize"></param>
        /// <returns></returns>
        public string ReqVerifValMax(string TableName, int TableSize)
        {
            string sReq;
            // The LIKE pattern is the character '9' repeated TableSize times; for example
            // TableSize = 4 gives '9999', and TableSize 0 gives an empty pattern.
            char c = '9';

            // The first branch returns the matching value from TMP2; the second returns the column
            // name itself when no value matches, so the UNION yields either the found value or the
            // name.
            sReq = "SELECT (";
            sReq = sReq + "SELECT TOP 1 " + TableName + " FROM TMP2 WHERE " + TableName + " LIKE '" + c.ToString().PadRight(TableSize, c) + "'" + ") AS RES";
            sReq += " UNION ";
            sReq += "SELECT " + " '" + TableName + "' AS RES " + " WHERE NOT EXISTS (" + " SELECT " + TableName + " FROM TMP2 " + " WHERE " + TableName + " LIKE '" + c.ToString().PadRight(TableSize, c) + "') ";

            return sReq;
        }
        #endregion - VERIFICATION VALEUR MAX SOUS REQ

        #region CREATION REQUETE COPIE NOUVEL ENR IN RGPD
        /// <summary>
        /// ReqCopieNouvEnr
        /// </summary>
        /// <param name="sNomTable"></param>
        /// <param name="iNbChamps"></param>
        /// <param name="TableNames"></param>
        /// <param name="lim"></param>
        /// <returns></returns>
        public string ReqCopieNouvEnr(string sNomTable, int iNbChamps, string[] TableNames, int lim, int posdepart)
        {
            try
            {
                string sreq;
                sreq = "SELECT DISTINCT ";
                for (int iBcl = posdepart; iBcl < iNbChamps; iBcl++)
                {
                    if (iBcl > posdepart)
                        sreq += ", ";
                    // Here the comparison is iBcl < lim, whereas ReqRegrpt uses <=, so column lim
                    // itself falls into the second branch.
                    if (iBcl < lim)
                        sreq += TableNames[iBcl];
                    else
                    {   // table en mois ne contenant pas le champ DTE_MOIS ou TRIM  30/09/2008
                        if (sNomTable == "ADMIN" || sNomTable == "PHARMA" || sNomTable == "PHARMA_ID")
                        {
                            sreq += TableNames[iBcl];
                        }
                        else
                        {
                            // Outside ADMIN, PHARMA and PHARMA_ID, each column from lim on is
                            // emitted twice: once as the constant 9 aliased to its name, then as
                            // itself, after the separator added above.
                            sreq = sreq + "9 AS " + TableNames[iBcl]
                                            + ", " + TableNames[iBcl];
                        }
                    }

                }
                sreq += " FROM " + sNomTable + " ";
                
                return sreq;
            }
            catch
            {
                // The catch only rethrows, so every exception reaches the caller unchanged.
                throw;
            }
        }
        #endregion - CREATION REQUETE COPIE NOUVEL ENR IN RGPD

        #endregion - REQUETES SQL

        #region PROCEDURES STOCKEES

        #region APPEL AGREGATION RPA
        /// <summary>
        /// AgregRPA
        /// </summary>
        /// <param name="sPathApp">Chemin de l'application</param>
        /// <param name="sNomTableSrc">la table en entrée</param>
        /// <remarks> 
        /// R0 11/01/2008 
        /// </remarks>
        public void AgregRPA(string sPathApp, string sNomTableSrc)
        {
            FICHSUP.metier.CFonctions fonc = new FICHSUP.metier.CFonctions();
            string sReq;
            string sCodVar1 = "TRANSAN"; string sCodVar2 = "TRANMOIS";
            string sMoisRef; string sAnRef;

            sMoisRef = RechBDDParamByNom(sPathApp, sCodVar2);
            sAnRef = RechBDDParamByNom(sPathApp, sCodVar1);

            string[] trimcal; //le premier element correspond à la date de début
            trimcal = fonc.TrPeriodeToDate(sMoisRef, sAnRef, null);

            // The temporary tables are emptied first so that rows left by an earlier run do not
            // enter the aggregation; the results of these deletes are not checked.
            sReq = "DELETE FROM TMP1";
            mAcBD.doREQ_ACT(sReq);
            sReq = "DELETE FROM TMP2";
            mAcBD.doREQ_ACT(sReq);
            sReq = "DELETE FROM TMP3";
            mAcBD.doREQ_ACT(sReq);
            sReq = "DELETE FROM TMP4";
            mAcBD.doREQ_ACT(sReq);

            //insertion de l'enregistrement dans TMP1
            sReq = "INSERT INTO TMP1"
            + " (STATUT_DOSSIER,NBR_RAPSS_AG,CETAB,CLEFRAPSS,NBR)"
            + " VALUES ( 1,'11','860719094',860020743000192,0)";
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("Erreur dans l'agrégation des RPA !!");

            // insertion des enr RPA dans TMP2
            sReq = " INSERT INTO TMP2"
            + " SELECT NBR_RAPSS_AG AS NBR_RAPSS_AG_MOD,STATUT_DOSSIER,CETAB,CLEFRAPSS,NBR_FERMETURE"
            + " FROM " + sNomTableSrc;
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("Erreur dans l'agrégation des RPA !!");

            // modif numero RAP de controle en lettre
            sReq = " INSERT INTO TMP4"
            + " SELECT (SELECT NBR_RAPSS_AG FROM TMP1) AS NBR_RAPSS_AG,(SELECT CETAB FROM TMP1) AS CETAB, CLEFRAPSS"
            + ",STATUT_DOSSIER,NBR FROM TMP2";
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("Erreur dans l'agrégation des RPA !!");

            // FIN - modif numero RAP de controle en lettre

            sReq = "INSERT INTO " + sNomTableSrc + " (NBR_RAPSS_AG,STATUT_DOSSIER,CETAB,CLEFRAPSS,NBR_FERMETURE, MOIS, AN)"
                + " SELECT (SELECT NBR_RAPSS_AG FROM TMP1) AS NBR_RAPSS_AG"
                + ", (SELECT STATUT_DOSSIER FROM TMP1) AS STATUT_DOSSIER"
                + ", (SELECT CETAB FROM TMP1) AS CETAB"
                + ", (SELECT CLEFRAPSS FROM TMP1) AS CLEFRAPSS"
                + ", NBR, " + trimcal[0] + ", '" + trimcal[1] + "' FROM TMP1";
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("Erreur dans l'agrégation des RPA !!");

            // TMP4 is not emptied at the end, unlike TMP1..TMP3; it is emptied at the start of the
            // next call.
            sReq = "DELETE FROM TMP1";
            mAcBD.doREQ_ACT(sReq);
            sReq = "DELETE FROM TMP2";
            mAcBD.doREQ_ACT(sReq);
            sReq = "DELETE FROM TMP3";
            mAcBD.doREQ_ACT(sReq);
        }
        #endregion - APPEL AGREGATION RPA
        #region APPEL AJOUTER PERIODE MMPRECEDENT
        /// <summary>
        /// AjoutMoisPrec
        /// </summary>
        /// <param name="sNomTable">le nom de la table à traiter</param>
        /// <param name="sListKeys">la liste des champs clefs d'identification d'enregistrements</param>
        /// <param name="sFiness">le numéro finess</param>
        /// <param name="sPeriode">la période en cours à analyser</param>
        /// <param name="sAnnee">l'année en cours à analyser</param>
        /// <param name="sNomRef">le nom de la table typedcs de référence</param>
        /// <param name="sNomTableRef">le nom de la table de référence à utiliser</param>
        /// <remarks> 
        /// RO 07/01/2008 création
        /// </remarks>
        public void AjoutMoisPrec(string sPathApp, string sNomTable, string[] sListKeys, string[] sListExceptFic, string sFiness, string sPeriode, string sAnnee, string sNomRef, string sNomTableRef)
        {
            FICHSUP.metier.CFonctions fonc = new FICHSUP.metier.CFonctions();
            string sReq;
            string[] listExceptionCopie = new string[] { "PMSIID" };
            string[] listExceptPrec = new string[] { "ADMIN", "CPAM_ID" };
            int iPosPeriode; int iNbChampInsert; int iPosAnnee;
            // The later test wins: a table present in both exception lists ends with iPosPeriode =
            // 0.
            iPosPeriode = 1;
            if (fonc.bCompListe(sNomTable, listExceptionCopie))
            {
                iPosPeriode = 2;
            }
            if (fonc.bCompListe(sNomTable, listExceptPrec))
            {
                iPosPeriode = 0;
            }

            iNbChampInsert = 5; // nbre de champs dans la requete insert
            // iPosAnnee = 5 + iPosPeriode - 1; for example 5 + 1 - 1 = 5 normally, 6 for tables in
            // listExceptionCopie and 4 for tables in listExceptPrec.
            iPosAnnee = iNbChampInsert + iPosPeriode - 1;
            int iPosModeEnreg = 4; int iPosAgregRPAFiness;
            iPosAgregRPAFiness = 3;

            string sMoisPrec = fonc.CalculMoisPrec(sPeriode, sAnnee);
            string[] sListMoisPrec = sMoisPrec.Split(new char[] { '-' });

            string sPeriodePrec = sListMoisPrec[0];
            string sAnneePrec = sListMoisPrec[1];

            // Periods "00" and "90" have nothing to carry over; the previous month is nonetheless
            // computed above before this return.
            if (sPeriode == "00" || sPeriode == "90") return;

            if (fonc.bCompListe(sNomTable, sListExceptFic)) return;

            //On vérifie qu'il n'y a pas déjà des enr de la période précédente à traiter
            sReq = "SELECT * FROM " + sNomTable +
                    " WHERE "
            + " FI = '" + EchapperValeur(sFiness) + "'"
            + " AND MOIS = '" + EchapperValeur(sPeriodePrec) + "'"
            + " AND AN = '" + EchapperValeur(sAnneePrec) + "'";
            DataTable dtEnrPrecedent = mAcBD.doREQ_SEL_DT(sReq, sNomTable);
            if (dtEnrPrecedent == null)
                throw new System.Exception("Erreur à la recherche d' enregistrements");
            // Copying happens only when previous-period rows exist and the user answers Yes; with
            // no previous rows the method does nothing.
            if (dtEnrPrecedent.Rows.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(
                        "Des enregistrements sont déjà présents en table   " + sNomTable + "pour la période consultée." +
                        " Les enregistrements suivants n'ont pas été mis à jour !! " +
                        "Voulez vous les réinitialiser pour recommencer le traitement corrigé?",
                        "Enregistrements déjà présents en table : " + sNomTable,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    sReq = "SELECT * FROM " + sNomTable +
                            " WHERE "
                    + " FI = '" + EchapperValeur(sFiness) + "'"
                    + " AND MOIS = '" + EchapperValeur(sPeriode) + "'"
                    + " AND AN = '" + EchapperValeur(sAnnee) + "'";
                    DataTable dtEnrTraites = mAcBD.doREQ_SEL_DT(sReq, sNomTable);
                    if (dtEnrTraites == null)
                        throw new System.Exception("Erreur dans la recherche d' enregistrements !!");
                    if (dtEnrTraites.Rows.Count > 0)
                    {
                        string[] TESTENREG = new string[dtEnrTraites.Rows.Count];
                        int iAdd = 0;
                        foreach (DataRow drIn in dtEnrTraites.Rows)
                        {
                            TESTENREG[iAdd] = "";
                            // The comparison key concatenates columns iNbChampInsert through
                            // iPosAnnee; with iPosPeriode = 1 that is columns 5..5, with 2 it is
                            // 5..6, with 0 the range 5..4 is empty and every key is "".
                            for (int iBcl = iNbChampInsert; iBcl <= iPosAnnee; iBcl++)
                            {
                                TESTENREG[iAdd] += drIn.ItemArray[iBcl].ToString();
                            }
                            iAdd = iAdd + 1;
                        }


                        foreach (DataRow drIn in dtEnrPrecedent.Rows)
                        {
                            string TESTENR = "";
                            for (int iBcl = iNbChampInsert; iBcl <= iPosAnnee; iBcl++)
                            {
                                TESTENR += drIn.ItemArray[iBcl].ToString();
                            }
                            // A previous-period row is copied only when its key string is absent
                            // from the current period's keys, so a row already carried over is not
                            // inserted twice.
                            if (!fonc.bCompListe(TESTENR, TESTENREG))
                            {
                                // iPosModeEnreg (4) and iPosAgregRPAFiness (3) are passed as the
                                // positions that receive the current period and year, so columns 4
                                // and 3 of the copied row are overwritten.
                                InsertionEnrPeriodePrecedente(sNomTable, drIn, iPosModeEnreg, iPosAgregRPAFiness, sPeriode, sAnnee);
                            }
                        }
                    }
                    else
                    {
                        // When the current period is still empty, every previous-period row is
                        // copied without comparing keys.
                        foreach (DataRow drIn in dtEnrPrecedent.Rows)
                        {
                            InsertionEnrPeriodePrecedente(sNomTable, drIn, iPosModeEnreg, iPosAgregRPAFiness, sPeriode, sAnnee);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Insertion de la ligne en table en changeant les valeurs necessaires
        /// </summary>
        /// <param name="sNomTable"></param>
        /// <param name="rIn"></param>
        /// <param name="posPeriode"></param>
        /// <param name="posAnnee"></param>
        /// <param name="sPeriode"></param>
        /// <param name="sAnnee"></param>
        public void InsertionEnrPeriodePrecedente(string sNomTable, DataRow rIn, int posPeriode, int posAnnee, string sPeriode, string sAnnee)
        {
            // The first column is left out of the INSERT, so the database supplies its value for
            // the new row.
            int iPos = 1;
            // Column 0 is skipped (iPos = 1), so both arrays hold Length - 1 entries; a row of 10
            // columns yields 9 names and 9 values starting at column 1.
            string[] tChampsIn = new string[rIn.ItemArray.Length - 1];
            string[] tValChampsIn = new string[rIn.ItemArray.Length - 1];
            for (int iBcl = iPos; iBcl < rIn.ItemArray.Length; iBcl++)
            {
                tChampsIn[iBcl - iPos] = rIn.Table.Columns[iBcl].ToString();
                tValChampsIn[iBcl - iPos] = rIn.ItemArray[iBcl].ToString();

            }
            // posPeriode and posAnnee are absolute column positions in the row; subtracting iPos
            // maps them into the shifted arrays, so a position of 0 would give index -1 and fail.
            tValChampsIn[posPeriode - iPos] = sPeriode;
            tValChampsIn[posAnnee - iPos] = sAnnee;

            InsertEnrInBDD(sNomTable, tChampsIn, tValChampsIn);
        }
        #endregion - APPEL AJOUTER PERIODE MMPRECEDENT

        #region APPEL AJOUTER TRIM MMPRECEDENT
        /// <summary>
        /// Methode : AjoutTrimPrec1 recopie les enregistrements du trimestre precedent
        /// </summary>
        /// <param name="sNomTable">le nom de la table à traiter</param>
        /// <param name="sListKeys">la liste des champs clefs d'identification d'enregistrements</param>
        /// <param name="sFinessG">le numéro finess geographique</param>
        /// <param name="sFinessJ">le numéro finess juridique</param>
        /// <param name="sTrimestre">la période en cours à analyser</param>
        /// <param name="sAnnee">l'année en cours à analyser</param>
        /// <param name="sNomRef">le nom de la table typedcs de référence</param>
        /// <param name="sNomTableRef">le nom de la table de référence à utiliser</param>
        public void AjoutTrimPrec1(string sPathApp, string sNomTable, string[] sListKeys, string[] sListExceptFic, string sFinessG, string sFinessJ, string sTrimestre, string sAnnee, string sNomRef, string sNomTableRef)
        {
            FICHSUP.metier.CFonctions fonc = new FICHSUP.metier.CFonctions();
            string sReq;
            string sTrimPrec = fonc.CalculTrimPrec(sTrimestre, sAnnee);
            string[] sListTrimImpPrec = sTrimPrec.Split(new char[] { '-' });

            string sTrimestreImpPrec = sListTrimImpPrec[0];
            string sAnneeImpPrec = sListTrimImpPrec[1];

            string[] trimcal; string[] trimcal2;
            trimcal = fonc.TrPeriodeToDate(sTrimestre, sAnnee, null);
            trimcal2 = fonc.TrPeriodeToDate(sTrimestreImpPrec, sAnneeImpPrec, null);

            // As in AjoutMoisPrec, the exits on "00"/"03" and on excluded tables come after the
            // period conversions, so those calls still run for periods that are then skipped.
            if (sTrimestre == "00" || sTrimestre == "03") return;
            if (fonc.bCompListe(sNomTable, sListExceptFic)) return;

            mAcBD.doREQ_ACT("DELETE FROM TMP1");
            // TMP1 receives the previous quarter's rows for this FG/FI pair; each key in sListKeys
            // adds a NOT EXISTS that drops a row already present in the current period under the
            // same key value.
            sReq = "INSERT INTO " + "TMP1" + " SELECT * FROM " + sNomTable + " WHERE "
            + " FG = '" + EchapperValeur(sFinessG) + "'"
            + " AND FI = '" + EchapperValeur(sFinessJ) + "'"
            + "  AND MOIS = '" + EchapperValeur(trimcal2[0]) + "'AND AN = '" + EchapperValeur(trimcal2[1]) + "'";
            // INSERER LES DEFINTIONS DES KEYS
            foreach (string sKey in sListKeys)
            {
                // The outer table is referenced by its bare name sNomTable, while the subquery
                // uses the alias SRC, so the correlation compares the outer row with rows of the
                // same table.
                sReq = sReq + " AND NOT EXISTS (SELECT " + sKey + " FROM " + sNomTable + " SRC "
                + " WHERE SRC." + sKey + "=" + sNomTable + "." + sKey
                + " AND SRC.FG = '" + EchapperValeur(sFinessG) + "'"
                + " AND SRC.FI = '" + EchapperValeur(sFinessJ) + "'"
                + " AND SRC.MOIS = '" + EchapperValeur(trimcal[0]) + "' AND SRC.AN = '" + EchapperValeur(trimcal[1]) + "')";
            }
            if (!mAcBD.doREQ_ACT(sReq))
            {
                throw new System.Exception("Erreur dans la recopie des enreg de la période prec en table temporaire");
            }

            // on teste si il y a des enregistrements à reporter 
            DataTable dTable = mAcBD.doREQ_SEL_DT("SELECT Count(*) AS NUM FROM TMP1", "NUM");
            if (dTable == null) throw new System.Exception("Erreur dans la recherche du nombre d'enregistrements de la table TMP1");
            // A Yes answer deletes the rows of the consulted period for this FG/FI pair; a No answer
            // keeps them and processing goes on.
            if (Convert.ToInt64(dTable.Rows[0][0].ToString()) > 0)
                if (System.Windows.Forms.MessageBox.Show("Des enregistrements sont déjà présents en table pour la période consultée. Les enregistrements suivant ont pas été mis à jour !! Voulez vous les réinitialiser pour recommencer le traitement corrigé?",
                        "Enregistrements déjà présents en table : " + sNomTable,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question)
            == DialogResult.Yes)
                    if (!mAcBD.doREQ_ACT("DELETE FROM " + sNomTable + " WHERE FG = ? AND FI = ? AND MOIS = ? AND AN = ?", sFinessG, sFinessJ, trimcal[0], trimcal[1]))
                        throw new System.Exception("Erreur à la suppresion des enregistrements déjà présents en table !!");

            // on copie les anciens enregistrements
            sReq = "DELETE FROM " + sNomTable
            + " WHERE TRIM = '" + EchapperValeur(sTrimestre) + "' AND AN = " + "'" + EchapperValeur(sAnnee) + "'";
            if (!mAcBD.doREQ_ACT(sReq))
                throw new System.Exception("Erreur dans la suppresion des enreg du trimestre jugés caducs dans la table d'origine");

            // The copied rows are carried to the current period before going back into sNomTable.
            // INSERT ... SELECT * relies on TMP1 having the same column order and count as
            // sNomTable, since TMP1 was itself filled with SELECT * from that table.
            if (!mAcBD.doREQ_ACT("UPDATE TMP1 SET MOIS = ?, AN = ?", trimcal[0], trimcal[1])
                || !mAcBD.doREQ_ACT("INSERT INTO " + sNomTable + " SELECT * FROM TMP1"))
                throw new System.Exception("Erreur dans la recopie des enreg récents en table d'origine");
            // TMP1 is emptied on success only; when a step above throws, its content stays for the
            // next call, which empties it first.
            mAcBD.doREQ_ACT("DELETE FROM TMP1");
        }
        #endregion - APPEL AJOUTER TRIM MMPRECEDENT

        #region APPEL REQUETE SQL
        /// <summary>
        /// DoReq
        /// </summary>
        /// <param name="sPathApp"></param>
        /// <param name="sCmd"></param>
        /// <remarks> 
        /// R0 28/12/2007 cree
        /// </remarks>
        public void DoReq(string sPathApp, string sCmd)
        {
            if (!mAcBD.doREQ_ACT(sCmd))
                throw new System.Exception("  ==>  Erreur dans la requete SQL!!!!!!  ");
        }
        #endregion - APPEL REQUETE SQL

        #endregion - PROCEDURES STOCKEES

        #region CONTROLES ET VERIFICATIONS DIVERSES


        #region MANIPULATION BASE
        #region RECUPERATION ENREGISTREMENT 

        /// <summary>
        /// Methode : ChgtMAJ controle et recupère la valeur correspondant au numero de ligne du datagrid à changer
        /// </summary>
        /// <param name="connectString">la chaine de connection</param>
        /// <param name="sNomTable">le nom de la table</param>
        /// <param name="NumEnr"></param>
        /// <returns>la valeur encours dans le datagrid à l'endroit voulu ( définit par curRow et CurCell)</returns>
        public DataRow ChgtMAJ(string connectString, string sNomTable, string NumEnr)
        {
            // récupère la valeur encours dans une ligne de datagrid 

            if (sNomTable == "" || sNomTable == null)
                throw new System.NullReferenceException("ChgtMAJ : l'URL de connexion renvoyé pour ACCESS est null");

            if (NumEnr == "" || NumEnr == null)
                throw new System.NullReferenceException("Le parametre de l'enregistrement à chercher est null ");

            string sReq;
            // Only one or more decimal digits are accepted: "12" passes, while "", "-3", "1.5" or
            // " 12" are refused before any query is built.
            Regex reg0 = new Regex("^[0-9]+$");
            if (!reg0.IsMatch(NumEnr))
            {
                throw new System.FormatException("Le parametre de l'enregistrement à chercher est mal formaté ");
            }
            else
            {
                // NumEnr is concatenated without quotes; the regex above restricts it to digits,
                // which keeps the ID comparison numeric.
                sReq = "SELECT * FROM " + sNomTable + " WHERE " + "ID" + " = " + NumEnr;
                DataTable dTable = mAcBD.doREQ_SEL_DT(sReq, sNomTable);
                if (dTable == null)
                    throw new System.Exception("ChgtMAJ : Erreur dans la recherche de l'enregistrement sélectionné !");
                // Exactly one row must match ID, otherwise the call fails even when several rows
                // share the same ID.
                if (!(dTable.Rows.Count == 1))
                {
                    throw new System.Exception("ChgtMAJ : Aucun enregistrement ne correspond à l'enregistrement sélectionné!");
                }
                else
                {
                    return SelectedRow(dTable, 0);
                }
            }
        }

        /// <summary>
        /// Methode : ChgtRow controle et recupère la valeur correspondant au numero de ligne du datagrid à changer
        /// </summary>
        /// <param name="sRequete">Requete SQL </param>
        /// <param name="sNomTable">le nom de la table</param>
        /// <returns>la valeur encours dans le datagrid à l'endroit voulu ( définit par curRow et CurCell)</returns>
        public DataRow ChgtRow(string sRequete, string sNomTable)
        {
            // A new AccesBD instance is used here instead of mAcBD, so this query does not go
            // through the connection given to the constructor.
            QUATEVIA.API.PP.UTILS.BD.AccesBD accesBD = new QUATEVIA.API.PP.UTILS.BD.AccesBD();
            DataTable dTable = accesBD.doREQ_SEL_DT(sRequete, sNomTable);
            if (dTable == null)
                throw new System.Exception("ChgtMAJ : Erreur dans la recherche de l'enregistrement sélectionné !");
            if (!(dTable.Rows.Count == 1))
            {
                throw new System.Exception("ChgtMAJ : Aucun enregistrement ne correspond à l'enregistrement sélectionné!");
            }
            else
            {
                return SelectedRow(dTable, 0);
            }
        }

        /// <summary>
        /// Methode : SelectedRow
        /// </summary>
        /// <param name="dTable">La table de données courante</param>
        /// <param name="iCurCell"> numéro d'enregistrement courant</param>
        /// <returns>Retourne la valeur de l'enregistrement selectionné</returns>
        public DataRow SelectedRow(DataTable dTable, int iCurCell)
        {
            if (dTable == null)
                throw new System.NullReferenceException("Un problème avec la table de donnée empêche de récuperer l'enregitrement selectionné");
            else
            {
                // Index bounds: 0 <= iCurCell < Rows.Count; an empty table always fails here.
                if ((iCurCell < 0) || !(iCurCell < dTable.Rows.Count))
                    throw new System.NullReferenceException("le numéro d'enregistrement sélectionné dépasse linterval des valeurs possibles utilisez la fonction CONTROLELIGNES");
                else
                    return dTable.Rows[iCurCell];
            }


        }
        #endregion - RECUPERATION ENREGISTREMENT 

        #region REQUETE INSERT 
        /// <summary>
        /// Methode : InsertEnrInBDD
        /// </summary>
        /// <param name="sNomTable"></param>
        /// <param name="sListChamps"></param>
        /// <param name="sListVal"></param>
        public void InsertEnrInBDD(string sNomTable, string[] sListChamps,
                                        string[] sListVal)
        {
            string sReq = "";
            if (!(sListChamps.Length == sListVal.Length))
            {
                throw new System.Exception("les champs et les valeurs ne sont pas de longueur égale!");
            }
            sReq = "INSERT INTO " + sNomTable + " (";

            for (int iBcl = 0; iBcl < sListChamps.Length; iBcl++)
            {
                if (iBcl > 0)
                    sReq += ", ";

                sReq += sListChamps[iBcl];
            }

            sReq += ") ";
            sReq += "VALUES (";

            for (int iBcl = 0; iBcl < sListChamps.Length; iBcl++)
            {
                if (iBcl > 0)
                    sReq += ", ";

                // Every value is written as quoted text, including numeric columns, so conversion
                // is left to the database.
                sReq = sReq + "'" + EchapperValeur(sListVal[iBcl]) + "'";
            }

            sReq += ") ";

            if (!mAcBD.doREQ_ACT(sReq)) throw new System.Exception("Erreur dans la requete d'insertion des enregistrements en base!");

        }
        #endregion - REQUETE INSERT 

        #region REQUETE UPDATE
        /// <summary>
        /// Methode : Update EnrInBDD
        /// </summary>
        /// <param name="connectString">valeur_description</param>
        /// <param name="sNomTable">valeur_description</param>
        /// <param name="sListChamps">valeur_description</param>
        /// <param name="sListVal">valeur_description</param>
        /// <param name="sNomKey"></param>
        /// <param name="sValKey"></param>
        public void UpdateEnrInBDD(string connectString, string sNomTable, string[] sListChamps,
                                        string[] sListVal, string sNomKey, string sValKey)
        {
            string sReq = "";
            if (!(sListChamps.Length == sListVal.Length))
            {
                throw new System.Exception("les champs et les valeurs ne sont pas de longueur égale!");

            }
            sReq = "UPDATE " + sNomTable + " SET ";
            // Index 0 of both arrays is skipped, so the first field is never updated; it usually
            // carries the key used in WHERE.
            for (int iBcl = 1; iBcl < sListChamps.Length; iBcl++)
            {
                if (iBcl > 1)
                    sReq += ", ";
                sReq = sReq + sListChamps[iBcl] + " = '" + EchapperValeur(sListVal[iBcl]) + "'";
            }
            // sValKey is appended without quotes or escaping, so it must be a numeric literal; an
            // empty value produces an invalid WHERE.
            sReq = sReq + " WHERE " + sNomKey + " = " + sValKey;

            if (!mAcBD.doREQ_ACT(sReq)) throw new System.Exception("Erreur dans la requete de mise à jour des enregistrements en base!");

        }
        #endregion - REQUETE UPDATE

        #region REQUETE DELETE
        /// <summary>
        /// Methode : DeleteEnrInBDD
        /// </summary>
        /// <param name="connectString"></param>
        /// <param name="sNomTable"></param>
        /// <param name="sNomKey"></param>
        /// <param name="sValKey"></param>
        public void DeleteEnrInBDD(string connectString, string sNomTable, 
                                        string sNomKey, string sValKey)
        {
            string sReq = "DELETE FROM " + sNomTable;
            // As in UpdateEnrInBDD, sValKey is inserted unquoted and must be numeric.
            sReq = sReq + " WHERE " + sNomKey + " = " + sValKey;

            if (!mAcBD.doREQ_ACT(sReq)) throw new System.Exception("Erreur dans la requete de suppresion des enregistrements en base!");

        }
        #endregion - REQUETE DELETE
        #endregion - MANIPULATION BASE

        #region RECUPERATION STRUCTURE MATERIELLE
        /// <summary>
        /// Methode : Remplissage 
        /// </summary>
        /// <param name="r">ligne de donnée courante sélectionnée via selectedRow</param>
        /// <param name="Champs">nom de champs de la ligne de données</param>
        /// <returns></returns>
        public DataRow Remplissage(DataRow r, string[] Champs)
        {
            if (r == null || Champs == null) throw new System.NullReferenceException("Erreur dans le renvoi de l'alimentation de la table grâce au datagrid");
            int iNbChamps = Champs.Length;
            // The row must have one more column than Champs; column 0 is not fillable, and field i
            // goes into column i + 1.
            if (!(r.ItemArray.Length - 1 == iNbChamps)) throw new System.ArgumentException("Il y a plus de chmaps demandés que de champs disponibles en alimentant DataTable depuis table avec datagrid");
            for (int i = 0; i < iNbChamps; i++)
            {
                // Each field is trimmed in the caller's array as well; an empty field leaves the
                // row's value unchanged.
                Champs[i] = Champs[i].Trim();
                if (!(Champs[i] == ""))
                {
                    r[i + 1] = Champs[i];
                }
            }
            return r;
        }

        /// <summary>
        /// Methode : RecupTailleTotale
        /// </summary>
        /// <param name="dtable">la table de la base de donnée en cours</param>
        /// <param name="sNomVar">le champ en cours</param>
        /// <returns>la taille de la table</returns>
        /// <remarks> 
        /// 24/08/2005 créé :
        /// </remarks>
        public long RecupTailleTotale(DataTable dtable, string sNomVar)
        {
            FICHSUP.metier.CFonctions oFonc = new FICHSUP.metier.CFonctions();
            long TotalTailleTable = 0;
            foreach (DataRow drEncours in dtable.Rows)
            {
                // Non-integer values are skipped silently, so they count as 0 in the total.
                if (oFonc.IsInteger(drEncours[sNomVar].ToString()))
                {
                    TotalTailleTable += Convert.ToInt64(drEncours[sNomVar]);
                }
            }
            return TotalTailleTable;
        }
        #endregion - RECUPERATION STRUCTURE MATERIELLE

        #region RECUPERATION VALEURS
        /// <summary>
        /// Methode : RecupValNumChamp
        /// </summary>
        /// <param name="dtable"></param>
        /// <param name="sVarRef"></param>
        /// <param name="sValRef"></param>
        /// <param name="sVarRes"></param>
        /// <returns></returns>
        /// <remarks> 
        /// 24/08/2005 créé :
        /// </remarks>
        public int RecupValNumChamp(DataTable dtable, string sVarRef, string sValRef
                                            , string sVarRes)
        {
            FICHSUP.metier.CFonctions oFonc = new FICHSUP.metier.CFonctions();
            int iRes = 0;
            foreach (DataRow drEncours in dtable.Rows)
            {
                if (drEncours[sVarRef].ToString() == sValRef)
                {
                    if (oFonc.IsInteger(drEncours[sVarRes].ToString()))
                    {
                        // The first matching row with an integer value wins; when none matches, 0
                        // is returned, which cannot be told apart from a real 0.
                        iRes = Convert.ToInt32(drEncours[sVarRes]);
                        break;
                    }
                }
            }
            return iRes;
        }

        /// <summary>
        /// RecupValTexteChamp
        /// </summary>
        /// <param name="dtable"></param>
        /// <param name="sVarRef"></param>
        /// <param name="sValRef"></param>
        /// <param name="sVarRes"></param>
        /// <returns></returns>
        /// <remarks> 
        /// 24/08/2005 créé :
        /// </remarks>
        public string RecupValTexteChamp(DataTable dtable, string sVarRef, string sValRef
                                            , string sVarRes)
        {
            string sRes = "";
            foreach (DataRow drEncours in dtable.Rows)
            {
                if (drEncours[sVarRef].ToString() == sValRef)
                {
                    // When no row matches, "" is returned.
                    sRes = drEncours[sVarRes].ToString();
                    break;
                }
            }
            return sRes;
        }

        /// <summary>
        /// RecupPositionChamp
        /// </summary>
        /// <param name="dtable"></param>
        /// <param name="sVarRef"></param>
        /// <param name="sValRef"></param>
        /// <param name="sVarRes"></param>
        /// <returns></returns>
        /// <remarks> 
        /// 24/08/2005 créé :
        /// </remarks>
        public int RecupPositionChamp(DataTable dtable, string sVarRef, string sValRef
                                            , string sVarRes)
        {
            FICHSUP.metier.CFonctions oFonc = new FICHSUP.metier.CFonctions();
            int iPos = 0;
            foreach (DataRow drEncours in dtable.Rows)
            {
                // This returns the sum of sVarRes over the rows before the match, i.e. a start
                // offset; for sizes 3, 5, 2 the third field starts at 8. When nothing matches, the
                // total of all sizes is returned.
                if (drEncours[sVarRef].ToString() == sValRef)
                {
                    break;
                }
                if (oFonc.IsInteger(drEncours[sVarRes].ToString()))
                {
                    iPos += Convert.ToInt32(drEncours[sVarRes]);
                }
                else
                    throw new System.Exception("Pas de valeur numérique valide pour la variable :" + sValRef);
            }
            return iPos;
        }

        /// <summary>
        /// RechIndexTable recupere l'index d'une valeur dans Table
        /// </summary>
        /// <param name="dtable">La table à parcourir</param>
        /// <param name="iFiltLib">Le numéro de colonne à filtrer</param>
        /// <param name="sNomChamp">Le nom a trouver dans la table</param>
        /// <returns>le numero d'index</returns>
        /// <remarks> 
        /// R0 28/12/2007 cree
        /// </remarks>
        public int RechIndexTable(DataTable dtable, int iFiltLib, string sNomChamp)
        {
            for (int iBcl = 0; iBcl < dtable.Rows.Count; iBcl++)
            {
                if (dtable.Rows[iBcl][iFiltLib].ToString() == sNomChamp)
                    return iBcl;
            }
            // A missing value throws instead of returning -1.
            throw new System.Exception("Aucune valeur correspondante dans la table :" + dtable.TableName);
        }

        /// <summary>
        /// Methode : RecupListNomChamps
        /// </summary>
        /// <param name="dTable"></param>
        /// <param name="iPosNomRef"></param>
        /// <returns></returns>
        /// <remarks> 
        /// 24/08/2005 créé :
        /// </remarks>
        public string[] RecupListNomChamps(DataTable dTable, int iPosNomRef)
        {
            string[] oListNomChamps = new string[dTable.Rows.Count];
            for (int iBcl = 0; iBcl < dTable.Rows.Count; iBcl++)
            {
                oListNomChamps[iBcl] = dTable.Rows[iBcl][iPosNomRef].ToString();
            }
            return oListNomChamps;
        }

        /// <summary>
        /// RecupListTailleChamps
        /// </summary>
        /// <param name="dtable"></param>
        /// <param name="iPosTaillRef"></param>
        /// <returns></returns>
        /// <remarks> 
        /// 24/08/2005 créé :
        /// </remarks>
        public int[] RecupListTailleChamps(DataTable dtable, int iPosTaillRef)
        {
            FICHSUP.metier.CFonctions oFonc = new FICHSUP.metier.CFonctions();
            int[] oListTailleChamps = new int[dtable.Rows.Count];
            for (int iBcl = 0; iBcl < dtable.Rows.Count; iBcl++)
            {
                if (oFonc.IsInteger(dtable.Rows[iBcl][iPosTaillRef].ToString()))
                    oListTailleChamps[iBcl] = Convert.ToInt32(dtable.Rows[iBcl][iPosTaillRef].ToString());
                else
                    throw new System.Exception("Problème de saisie du la valeur :" + dtable.Rows[iBcl][iPosTaillRef].ToString() + "dans fmt");
            }
            return oListTailleChamps;
        }
        #endregion - RECUPERATION VALEURS

        #endregion - CONTROLES ET VERIFICATIONS DIVERSES

        #endregion - methodes publiques
    }
}
