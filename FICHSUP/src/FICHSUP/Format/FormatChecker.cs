using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml;
using FICHSUP.metier;
using FICHSUP.Fichiers;
using Quatevia.ControlFiness;
using Quatevia.Outils.Format;
using System.Linq;
using System.Text.RegularExpressions;

namespace FICHSUP.Format
{
    /// <summary>
    /// Ensemble des fonctions pour la partie formatage des dataset
    /// </summary>
    public class FormatChecker
    {
      
        #region Declaration des types
        /// <summary>
        /// liste des types de formats possibles (Fichier, IHM ou BDD)
        /// </summary>
        /// <remarks></remarks>
        public enum LstTypeFmt
        {
            Indef,
            Fichier,
            BDD,
            IG
        }
        #endregion

        #region Declaration des variables
        private DataSet m_dtSet = null;
        #endregion

        #region Declaration des Accesseurs/Mutateurs
        /// <summary>
        /// Retourne le dataSet au format voulu
        /// </summary>
        /// <remarks></remarks>
        public DataSet DtSet
        {
            get
            {
                // Only the XML file path assigns the DataSet, so reading it after any other
                // LectFmt type throws here.
                if (m_dtSet == null) throw new System.NullReferenceException("Aucun dataSet retourné.");

                return m_dtSet;
            }
        }
        #endregion

        #region Procedures

        /// <summary>
        /// Fonction de chargement du format en fonction de la cible de formatage
        /// </summary>
        /// <param name="lTypFmt">Type de format (Fichier, BDD, IHM)</param>
        /// <param name="lTypFic">Type de fichier si source fichier</param>
        /// <param name="sChFic"> Chemin du fichier si source fichier </param>
        /// <remarks></remarks>
        public void LectFmt(LstTypeFmt lTypFmt, CFichier.LstTypeFic lTypFic, string sChFic)
        {
            switch (lTypFmt)
            {
                case LstTypeFmt.Indef:
                    LectFmt_Indef();
                    return;
                case LstTypeFmt.Fichier:
                    LectFmt_FichierMS(lTypFic, sChFic);
                    return;
                case LstTypeFmt.BDD:
                    LectFmt_Bdd();
                    return;
                case LstTypeFmt.IG:
                    LectFmt_Ig();
                    return;
                default:
                    throw new System.FormatException("Le type du format à lire est incorrect.");
            }
        }

        /// <summary>
        /// Lecture d'un format de nomenclature venant d'une BDD
        /// </summary>
        /// <remarks></remarks>
        private void LectFmt_Bdd()
        {
        }

        /// <summary>
        /// Lecture d'un DataSet venant d'un fichier (Mise a plat ou Selon structure métier MS) 
        /// </summary>
        /// <param name="lTypFic"></param>
        /// <param name="sChFic"></param>
        /// <remarks></remarks>
        private void LectFmt_FichierMS(CFichier.LstTypeFic lTypFic, string sChFic)
        {
            switch (lTypFic)
            {
                case CFichier.LstTypeFic.Indef:
                    LectFmt_FichierMS_Indef();
                    return;
                case CFichier.LstTypeFic.Texte:
                    LectFmt_FichierMS_Text(sChFic);
                    return;
                case CFichier.LstTypeFic.Xml:
                    LectFmt_FichierMS_Xml(sChFic);
                    return;
                default:
                    throw new System.FormatException("Le type du fichier à lire est incorrect.");
            }
        }

        /// <summary>
        /// Lecture d'un DataSet venant d'un formatage IG
        /// </summary>
        /// <remarks></remarks>
        private void LectFmt_Ig()
        {
        }

        /// <summary>
        /// Lecture d'un format de type indefini
        /// </summary>
        /// <remarks></remarks>
        private void LectFmt_Indef()
        {
        }

        /// <summary>
        /// Lecture d'un DataSet venant d'un DataSet indefini
        /// </summary>
        /// <remarks></remarks>
        private void LectFmt_FichierMS_Indef()
        {
        }

        /// <summary>
        /// Lecture d'un DataSet venant d'un fichier Text
        /// </summary>
        /// <remarks></remarks>
        private void LectFmt_FichierMS_Text(string sChFic)
        {
        }

        /// <summary>
        /// Lecture d'un DataSet venant d'un fichier Xml
        /// </summary>
        /// <remarks></remarks>
        private void LectFmt_FichierMS_Xml(string sChFic)
        {
            m_dtSet = ReadXmlToDataset(sChFic);


            // A null return is impossible here; ReadXmlToDataset either returns a DataSet or
            // throws, and the getter itself would throw before this test.
            if (DtSet == null)
            {
                throw new System.ArgumentException("no tables found ");
            }
        }

        /// <summary>
        /// Ecrit dans le fichier ini le descriptif de la nomenclature
        /// </summary>
        /// <param name="sPathApplication">Repertoire en cours</param>
        /// <param name="sNomFic">Programme en cours</param>
        /// <param name="sep">Separateur utilise</param>
        /// <param name="sFicFmt">Nom du fichier de format</param>
        /// <remarks></remarks>
        public void SchemaIni(string sPathApplication, string sNomFic, string sep, string sFicFmt)
        {
            string sLigneFmt;
            string sFicSchemaIni = (sPathApplication + ConfigurationManager.AppSettings["QUIDEST"]);
            // This runs before the null check, so a null sNomFic throws NullReferenceException
            // here rather than the ArgumentException below.
            string sNomFicCourt = sNomFic.Substring((sNomFic.LastIndexOf(@"\") + 1), ((sNomFic.Length - sNomFic.LastIndexOf(@"\")) - 1));
           
            if ((sNomFic == "") || (sNomFic == null))
            {
                throw new System.ArgumentException("Programme en cours non renseigné.", sNomFic);
            }

            if ((!File.Exists(sNomFic)))
            {
                throw new System.ArgumentException("Le programme est renseigné mais inexistant.", sNomFic);
            }

            StreamReader oLecteurFic = null;
            StreamReader oLecteurFmt = null;
            StreamWriter oEcrivainIni = null;
            try
            {
                // The program file is opened only to check it can be opened; it is never read.
                FileStream oFluxFic = new FileStream(sNomFic, FileMode.Open, FileAccess.Read);
                oLecteurFic = new StreamReader(oFluxFic, Encoding.Default);
                FileStream oFluxFmt = new FileStream(sFicFmt, FileMode.Open);
                oLecteurFmt = new StreamReader(oFluxFmt, Encoding.Default);
                oEcrivainIni = new StreamWriter(sFicSchemaIni, false, Encoding.Default);
                // The section name is the program file's name after its last backslash with ".txt"
                // appended, so a program "C:\x\ABC" gives "[ABC.txt]"; the text driver matches the
                // data file by this name.
                oEcrivainIni.WriteLine((("[" + sNomFicCourt) + ".txt]"));
                oEcrivainIni.WriteLine("ColNameHeader = False");
                oEcrivainIni.WriteLine(("Format = Delimited(" + sep) + ")");
                // MaxScanRows=0 together with the explicit ColN entries makes the driver take
                // column types from this file rather than guessing them from the data.
                oEcrivainIni.WriteLine("MaxScanRows=0");
                oEcrivainIni.WriteLine("CharacterSet=ANSI");
                int iNumCol = 0;
                do
                {
                    sLigneFmt = oLecteurFmt.ReadLine();
                    if (sLigneFmt != null)
                    {
                        // Each format line must hold at least four ';'-separated fields
                        // (name;start;length;type): field 0 becomes the column name and field 3
                        // its type, giving "ColN=name type"; a shorter line throws and is
                        // reported as a schema.ini creation failure.
                        string[] tChampsFmt = sLigneFmt.Split(new char[] { ';' });
                        // Columns are numbered from 1 in the order the format file lists them, so
                        // that order must match the field order of the delimited data.
                        iNumCol++;
                        oEcrivainIni.WriteLine(((("Col" + iNumCol) + "=") + tChampsFmt[0] + " ") + tChampsFmt[3]);
                    }
                }
                while (sLigneFmt != null);
                if ((!File.Exists(sFicSchemaIni)))
                {
                    throw new System.Exception("Le schema.ini n'a pas été crée");
                }
            }
            catch  
            {
                // Any failure, including a file that can't be opened and the missing-file check
                // just above, is replaced by this generic message and the original exception is lost.
                throw new System.Exception("Un problème est survenu lors de la création du schema.ini");
            }
            finally
            {
                if (oLecteurFic != null) oLecteurFic.Close();
                if (oLecteurFmt != null) oLecteurFmt.Close();
                if (oEcrivainIni != null) oEcrivainIni.Close();
            }
        }

        /// <summary>
        /// Cree le fichier bdd pour le lien
        /// </summary>
        /// <param name="sPathApplication">Chemin de l'application</param>
        /// <remarks></remarks>
        public void CreationFmtBdd(string sPathApplication, string[] sExtension, string[] sFicXml, string[] sNomTable)
        {
            string sFicFmt = null;
            System.IO.StreamWriter oEcrivain = null;

            string sRepBdd = sPathApplication + ConfigurationManager.AppSettings["CHEMINPMSITXT"];
            CFonctions fonc = new CFonctions();

            if ((sRepBdd == "") || (sRepBdd == null))
            {
                throw new System.ArgumentException("Le chemin de la BDD n'est pas renseigné dans App.config", sRepBdd);
            }

            if (!Directory.Exists(sRepBdd))
            {
                if (!(fonc.CreateFolder(sRepBdd)))
                    throw new System.ArgumentException("Le chemin de la BDD n'existe pas.", sRepBdd);
            }


            if (sExtension == null)
            {
                throw new System.NullReferenceException("Reference de tableau null.");
            }

            if (sFicXml == null)
            {
                throw new System.NullReferenceException("Reference de tableau null.");
            }

            if (sNomTable == null)
            {
                throw new System.NullReferenceException("Reference de tableau null."); 
            }

            // Every XML path is checked before any file is written, so one missing description
            // stops generation for all extensions.
            foreach (string sFichierXml in sFicXml)
            {
                if ((sFichierXml == "") || (sFichierXml == null))
                {
                    throw new System.ArgumentException("Le fichier xml est non renseigné.", sFichierXml);
                }
                if ((!File.Exists(sFichierXml)))
                {
                    throw new System.ArgumentException("Le programme est renseigné mais inexistant.", sFichierXml);
                }
            }

            // The three arrays are read by the same index i, so extension i, XML file i and table
            // name i must describe the same format.
            if ((sExtension.Length != sFicXml.Length))
            {
                throw new System.ArgumentException("Les deux tableaux doivent avoir le meme nombre d'élément.");
            }

            if ((sExtension.Length != sNomTable.Length))
            {
                throw new System.ArgumentException("Les deux tableaux doivent avoir le meme nombre d'élément.");
            }

            try
            {
                DataTable buffTable;
                int i;
                int iPos;
                for (i = 0; i < sExtension.Length; i++)
                {
                    // An existing "_wc.txt" file is kept as it is and never regenerated, so a
                    // changed XML description takes effect only once that file is deleted.
                    sFicFmt = sRepBdd + @"\" + sExtension[i] + "_wc.txt";
                    if (File.Exists(sFicFmt))
                    {
                        continue;
                    }

                    buffTable = ReadXmlToDatatable(sFicXml[i], sNomTable[i]);

                    oEcrivain = new StreamWriter(sFicFmt, false, Encoding.Default);
                    iPos = 0;
                    foreach (DataRow drChamp in buffTable.Rows)
                    {
                        // Each output line is "name;start;length;type", where start is the 0-based
                        // offset of the field in a fixed record; this layout is what SchemaIni
                        // later reads as fields 0 and 3.
                        oEcrivain.WriteLine(drChamp["MCO"].ToString() + ";" + iPos.ToString() + ";" + drChamp["L02_MCO_FILLER2_LONG"].ToString() + ";" + drChamp["L02_MCO_FILLER2"].ToString());
                        // The offset accumulates field lengths: lengths 9, 2 and 5 give starts 0,
                        // 9 and 11. A non-numeric length aborts the whole loop through the catch
                        // below.
                        iPos += System.Convert.ToInt32(drChamp["L02_MCO_FILLER2_LONG"]);
                    }
                    oEcrivain.Close();
                }
            }
            catch (System.Exception exception)
            {
                // The file being written is closed and removed: since existing files are skipped,
                // a partial file would otherwise be reused.
                if (oEcrivain != null)
                {
                    oEcrivain.Close();
                    File.Delete(sFicFmt);
                }
                throw new System.Exception("Problème lors de la création des fichiers de format MCO" + exception.Message);
            }
        }

        /// <summary>
        /// Lance une vérif sur un fichiers FINESS
        /// </summary>
        /// <param name="sPathApplication">Chemin de l'application</param>
        /// <param name="sNumFiness">Numero du fichier a vérifier</param>
        /// <param name="sAnne">L'annee de l'imformation</param>
        /// <returns>Retourne un true si le numéro correspond à un numero Finess acceptable</returns>
        /// <remarks></remarks>
        public bool VerifFmtFiness(string sPathApplication, string sNumFiness, string sAnne)
        {
            Regex pattern = new Regex("^[a-zA-Z0-9]+$");
            // The pattern accepts only ASCII letters and digits, with no length limit; ToUpper
            // changes nothing in that test. A null number throws NullReferenceException before the
            // check.
            if (pattern.IsMatch(sNumFiness.ToUpper()))
            {
                string sSQlite = sPathApplication + ConfigurationManager.AppSettings["CHEMINSQLITEFINESS"];
                CtrlFinessSrv serverCtrlFiness = new CtrlFinessSrv(sSQlite);
                // A number is accepted only if the reference list has a row for it marked MCO for
                // exactly the given year string; otherwise an exception is thrown rather than
                // false returned.
                List<CtrlFiness> results = serverCtrlFiness.RechListFinessParCol(NomColonne.noFiness, sNumFiness).Where(el => el.Mco == @"MCO" && el.Annee == sAnne).ToList();
                if (results.Count() == 0) throw new Exception("MCO : Le numero FINESS est absent de la liste de référence pour l'année");
                return true;
            }
            else
            {
                throw new System.FormatException("Le numéro FINESS est invalide.");
            }
        }

       

        /// <summary>
        /// Lance une vérif sur un fichiers FINESS SMUR
        /// </summary>
        /// <param name="sPathApplication">Chemin de l'application</param>
        /// <param name="sNumFiness">Numero du fichier a vérifier</param>
        /// <param name="sAnne">L'annee de l'imformation</param>
        /// <returns>Retourne un true si le numéro correspond à un numero Finess acceptable</returns>
        /// <remarks></remarks>
        public bool VerifFmtFinessSMUR(string sPathApplication, string sNumFiness, string sAnne)
        {
            Regex pattern = new Regex("^[a-zA-Z0-9]+$");
            if (pattern.IsMatch(sNumFiness.ToUpper()))
            {
                string sSQlite = sPathApplication + ConfigurationManager.AppSettings["CHEMINSQLITEFINESS"];
                CtrlFinessSrv serverCtrlFiness = new CtrlFinessSrv(sSQlite);
                // Here the lookup is by establishment number and also requires the SMUR flag,
                // unlike the MCO check which searches the legal-entity number column.
                List<CtrlFiness> results = serverCtrlFiness.RechListFinessParCol(NomColonne.noFinessEtablissement, sNumFiness).Where(el => el.Mco == @"MCO" && el.Mco_Smur == @"MCO" && el.Annee == sAnne).ToList();
                if (results.Count() == 0) throw new Exception("SMUR : Le numero FINESS est absent de la liste de référence pour l'année");
                return true;
            }
            else
            {
                throw new System.FormatException("Le numéro FINESS est invalide.");
            }
        }
        /// <summary>
        /// Lance une vérif sur un fichiers FINESS SMUR
        /// </summary>
        /// <param name="sPathApplication">Chemin de l'application</param>
        /// <param name="sNumFinesspmsi">Numero FINESS PMSI</param>
        /// <param name="sNumFinesssmur">Numero FINESS SMUR a vérifier</param>
        /// <param name="sAnne">L'annee de l'imformation</param>
        /// <returns>Retourne un true si le numéro correspond à un numero Finess acceptable</returns>
        /// <remarks></remarks>
        public bool VerifFmtFinessSMUR(string sPathApplication, string sNumFinesspmsi,string sNumFinesssmur, string sAnne)
        {
            try
            {
                Regex pattern = new Regex("^[a-zA-Z0-9]+$");
                if (pattern.IsMatch(sNumFinesssmur.ToUpper()))
                {
                    string sSQlite = sPathApplication + ConfigurationManager.AppSettings["CHEMINSQLITEFINESS"];
                    CtrlFinessSrv serverCtrlFiness = new CtrlFinessSrv(sSQlite);
                    // The SMUR number must be one of the distinct establishment numbers attached
                    // to the PMSI number for that year, compared case-sensitively.
                    var resEtaSmur = serverCtrlFiness.RechListFinessParCol(NomColonne.noFiness, sNumFinesspmsi).Where(el => el.Mco == @"MCO" && el.Annee == sAnne).Select(f=>f.NoFinessEta).Distinct();
                    foreach (var sNoFinessEta in resEtaSmur)
                    {
                        if (sNoFinessEta == sNumFinesssmur)
                        {
                            List<CtrlFiness> results = serverCtrlFiness.RechListFinessParCol(NomColonne.noFinessEtablissement, sNumFinesssmur).Where(el => el.Mco == @"MCO" && el.Mco_Smur == @"MCO" && el.Annee == sAnne).ToList();
                            // This exception is caught below, so from this overload every failure,
                            // including a bad format or missing reference row, comes back as false
                            // instead of an exception.
                            if (results.Count() == 0){throw new Exception("SMUR : Le numero FINESS est absent de la liste de référence pour l'année");}
                            return true;
                        }
                        
                    }
                    return false;
                    
                }
                    // A SMUR number with characters other than letters and digits also yields
                    // false here, not a FormatException as in the other overloads.
                    return false;
                    
                
            }
            catch
            {
                return (false);
            }

        }

       
        /// <summary>
        /// Procédure de vérification d'intégrité d'un fichier
        /// </summary>
        /// <param name="sPathApp"></param>
        /// <param name="sNomFic"></param>
        /// <param name="sNomLog"></param>
        /// <param name="sFicSor"></param>
        /// <param name="Dir"></param>
        /// <param name="iNbLu"></param>
        /// <param name="iNbOK"></param>
        /// <param name="iNbKO"></param>
        /// <remarks></remarks>
        public void ControlValidFic(string sPathApp, string sNomFic, string sNomLog, string sFicSor, string Dir, out int iNbLu, out int iNbOK, out int iNbKO)
        {
            // Validation uses the schema.ini path written by SchemaIni, so SchemaIni must have run
            // first for the same program file.
            string sPath = (sPathApp + ConfigurationManager.AppSettings["QUIDEST"]);

            try
            {
                // The out parameters are set before anything can throw, and the counters are
                // filled by the validator through ref.
                iNbKO = 0; iNbLu = 0; iNbOK = 0;

                CCtrlFmtFicSep CtrlFmt = new CCtrlFmtFicSep(Dir);
                CtrlFmt.ValidFic(sNomFic, sPath, sNomLog,sFicSor,ref iNbLu,ref iNbOK,ref iNbKO);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Une erreur est survenue lors de la verification de l'intégrité. " + ex.Message);
            }
        }

        /// <summary>
        /// Verifie que ca ligne corresoind bien au format separé du fichier FICHSUP
        /// </summary>
        /// <param name="sPathApp"></param>        
        /// <param name="Dir"></param>
        /// <param name="Enr"></param>
        /// <remarks></remarks>
        public void SaisieValide(string sPathApp, string Dir, string Enr)
        {
            string sPath = (sPathApp + ConfigurationManager.AppSettings["QUIDEST"]);

            CCtrlFmtFicSep CtrlFmt = new CCtrlFmtFicSep(Dir);

            // A rejected record is reported by throwing with the validator's message; a valid
            // record returns normally.
            if (!CtrlFmt.ValidFmtEnr(Enr,  sPath)) throw new System.Exception(CtrlFmt.MsgErr);
        }

        /// <summary>
        /// Lecture Xml to dataset
        /// </summary>
        /// <param name="xmlFilename"></param>  
        /// <param name="sNomDataSet"></param>     
        /// <returns></returns>
        /// <remarks></remarks>
        public DataSet ReadXmlToDataset(string xmlFilename, string sNomDataSet)
        {
            try
            {
                DataSet daSet = new DataSet(sNomDataSet);
                using (StreamReader srtXml = new StreamReader(xmlFilename, System.Text.Encoding.Default))
                {
                    // DTDs are ignored and no external resolver is used, so the XML cannot pull in
                    // external entities or files.
                    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    daSet.ReadXml(XmlReader.Create(srtXml, settings));
                }
                return (daSet);
            }
            catch (Exception ex)
            {
                // The rethrow keeps only the message, dropping the original exception type and
                // stack trace.
                throw new System.Exception(ex.Message);
            }
        }
        public DataSet ReadXmlToDataset(string xmlFilename)
        {
            try
            {
                DataSet daSet = new DataSet();
                using (StreamReader srtXml = new StreamReader(xmlFilename, System.Text.Encoding.Default))
                {
                    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    daSet.ReadXml(XmlReader.Create(srtXml, settings));
                }
                return (daSet);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        public DataTable ReadXmlToDatatable(string xmlFilename, string sNomTable)
        {
           
            // The table is looked up by name in a DataSet built from the whole file, so sNomTable
            // must match an element name that ReadXml turns into a table.
            DataSet daSet = ReadXmlToDataset(xmlFilename);
            if (daSet == null)
            {
                throw new System.NullReferenceException("DataSet is empty.");
            }

            DataTable datatable = daSet.Tables[sNomTable];
            if (datatable == null)
            {
                throw new System.NullReferenceException("Datatable is empty.");
            }
            return datatable;
        }

        #endregion
    }
}
