/*
 * Imports FICHSUP reference tables from text files in a directory into a database. LoadRefs checks
 * that ReferencesDir exists, then ImporterRef writes a schema.ini that describes each table named
 * in RefFSConst.ListOfRef. It then passes each matching file that exists to BDLib.ImporterFichier
 * and deletes schema.ini at the end. ReferencesDir and ConnectionString both start empty and must
 * be set before LoadRefs is called.
 */
using System;
using System.Text;
using System.IO;

namespace QUATEVIA.API.FICHSUP
{
    /// <summary>
    /// Gestion des Référence du fichier FICHSUP
    /// </summary>
    public class RefFichSup
    {
        #region Attributs
        private string refdir;
        private string cnxstr;
        #endregion

        #region Constructeurs
        /// <summary>
        /// With the empty defaults, LoadRefs fails straight away because Directory.Exists returns
        /// false for an empty path.
        /// </summary>
        public RefFichSup()
        {
            this.ReferencesDir = String.Empty;
            this.ConnectionString = String.Empty;
        }
        #endregion

        #region Propriétés
        public string ReferencesDir
        {
            get { return refdir; }
            set {refdir = value;}
        }

        public string ConnectionString
        {
            get{ return cnxstr; }
            set{ cnxstr = value;}
        }

        /// <summary>
        /// Read-only and taken from RefFSConst, so it is the same for every instance; ToString
        /// shows it.
        /// </summary>
        public string ChampDuPMSI
        {
            get { return RefFSConst.ChampPMSI; }
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Création du fichier schema.ini
        /// </summary>
        private void CreateSchemaFile()
        {
            // The path is joined with a backslash, so ReferencesDir is expected without a trailing
            // separator.
            String filepath = ReferencesDir + "\\" + "schema.ini";
            // File.Delete does not throw when the file is absent, so a first run with no old
            // schema.ini goes on normally.
            File.Delete(filepath);                                      //Suppression ancien fichier
            // The default ANSI code page is used to match the CharacterSet=ANSI line written for
            // each table.
            StreamWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.Default);
            try
            {
                foreach (String s in RefFSConst.ListOfRef)
                {
                    // Writes one section per reference name, so each text file gets its own
                    // description.
                    sw.WriteLine("[{0}.txt]", s);
                    sw.WriteLine("ColNameHeader=False");
                    sw.WriteLine("Format=Delimited(;)");
                    sw.WriteLine("MaxScanRows=10");
                    sw.WriteLine("CharacterSet=ANSI");
                    sw.WriteLine("DecimalSymbol=,");
                    sw.WriteLine("CurrencyDecimalSymbol=,");

                    // Every table has the same 14 columns: a 50-character CODE, a 255-character
                    // LIBELLE and twelve byte columns M1 to M12.
                    sw.WriteLine("col1=CODE Text Width 50");
                    sw.WriteLine("col2=LIBELLE Text Width 255");
                    sw.WriteLine("col3=M1 BYTE");
                    sw.WriteLine("col4=M2 BYTE");
                    sw.WriteLine("col5=M3 BYTE");
                    sw.WriteLine("col6=M4 BYTE");
                    sw.WriteLine("col7=M5 BYTE");
                    sw.WriteLine("col8=M6 BYTE");
                    sw.WriteLine("col9=M7 BYTE");
                    sw.WriteLine("col10=M8 BYTE");
                    sw.WriteLine("col11=M9 BYTE");
                    sw.WriteLine("col12=M10 BYTE");
                    sw.WriteLine("col13=M11 BYTE");
                    sw.WriteLine("col14=M12 BYTE");
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Closing in finally flushes and releases the file even if a write fails, so the
                // later delete can remove it.
                sw.Close();
            }
        }

        /// <summary>
        /// Transfert des références csv du répertoire Reference vers la BD
        /// </summary>
        private void Import2BD()
        {
            try
            {
                QUATEVIA.API.PP.UTILS.BD.BDLib BDUtils = new PP.UTILS.BD.BDLib(this.ConnectionString);
                String filename = String.Empty;
                foreach (String s in RefFSConst.ListOfRef)
                {
                    // The file name is the reference name in lower case plus ".txt". Names with no
                    // file are skipped without an error.
                    filename = ReferencesDir + "\\" + s.ToLower() + ".txt";
                    if (File.Exists(filename))
                    {
                        BDUtils.ImporterFichier(filename, s, 1);
                    }
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Opération complète d'importation des références
        /// </summary>
        private void ImporterRef()
        {
            try
            {
                // schema.ini must exist before Import2BD runs, because it describes the layout of
                // the files being imported.
                this.CreateSchemaFile();
                this.Import2BD();

            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Runs on success and on failure, so no schema.ini is left in the directory after
                // an import.
                File.Delete(ReferencesDir + "\\schema.ini"); //Suppression fichier schema.ini
            }
        }

        /// <summary>
        /// Importe des tables de références FICHSUP csv d'un répertoire vers la BD dont la cnx est fournie
        /// </summary>
        public void LoadRefs()
        {
            try
            {
                if (!Directory.Exists(this.ReferencesDir))
                {
                    throw new DirectoryNotFoundException();
                }
                ImporterRef();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public override string ToString()
        {
            // For example, if ChampPMSI were "X", this would return "Références FICHSUP [X]".
            return "Références FICHSUP [" + this.ChampDuPMSI + "]";
        }
 
        #endregion
    }






}
