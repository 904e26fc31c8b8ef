/*
 * Wraps OLE DB access to a single database file. The file's path comes from the working-directory
 * setting or, when that is empty, from the executable's folder, joined to the NomBase app setting.
 * The connection string lives in one static field shared by every instance: the constructor fills
 * it for the instance methods, while the static methods rebuild it through GetConnection on each
 * call. Select helpers fill DataSets or return one scalar, and action helpers run statements and
 * turn failures into false. The static insert, update and delete helpers build SQL text from
 * parallel field and value arrays and pass it to do_REQ, and each call opens and closes its own
 * connection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Configuration;

using System.Data.OleDb;
using System.IO;
using Quatevia.Outils.ParamRep;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace QUATEVIA.API.PP.UTILS.BD

{
    /// <summary>
    /// Construct an instance before using its instance methods, since they read s_sNomBase as set
    /// by the constructor or by an earlier GetConnection call; with neither, the field is null.
    /// </summary>
    public class AccesBD
    {
        #region Propriétés

        //---------------------------------------------
        // Nom de la base de connexion récupéré dans le fichier de config
        //---------------------------------------------
        static String s_sNomBase;
        #endregion
        #region New et Dispose
        /// <summary>
        /// Sets the shared static connection string; a later construction or GetConnection call
        /// overwrites it for every instance at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccesBD()
        {
            //---------------------------------------------
            // Initialisation du chemin de la base de donnée
            //---------------------------------------------
            if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail == string.Empty)
            {
                // With no working directory configured, the base path is the folder holding the
                // running executable; DirectoryName has no trailing separator except at a drive
                // root, so the NomBase setting must begin with one.
                FileInfo ExeFile = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
                string BaseDirectory = ExeFile.DirectoryName;
                // The setting is appended as is with no separator added, for example a folder
                // C:\App and a setting \base.mdb give Data Source=C:\App\base.mdb.
                s_sNomBase = "Data Source=" + BaseDirectory + System.Configuration.ConfigurationManager.AppSettings["NomBase"];
            }
            else
            {
                //lit le fichier de config de l application
                string ConfigRepertoire;
                // The configured working directory is used verbatim, so either it ends with a
                // separator or the NomBase setting starts with one.
                ConfigRepertoire = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail.ToString();
                s_sNomBase = "Data Source=" + ConfigRepertoire + System.Configuration.ConfigurationManager.AppSettings["NomBase"];
            }
        }
        #endregion
        /// <summary>
        /// Connexion standard à la base de donnée.
        /// </summary>
        /// <returns>Retour le nom de la base</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetConnection()
        {       
            //B221122LIVR---------------------------------------------
            // Initialisation du chemin de la base de donnée
            //---------------------------------------------
            if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail == string.Empty)
            {
                // Same rule as the constructor; rewriting the static field here also changes the
                // connection string later read by every instance method.
                FileInfo ExeFile = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
                string BaseDirectory = ExeFile.DirectoryName;
                s_sNomBase = "Data Source=" + BaseDirectory + System.Configuration.ConfigurationManager.AppSettings["NomBase"];
            }
            else
            {
                //lit le fichier de config de l application
                string ConfigRepertoire;
                ConfigRepertoire = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail.ToString();
                s_sNomBase = "Data Source=" + ConfigRepertoire + System.Configuration.ConfigurationManager.AppSettings["NomBase"];
            }
            //E221122LIVR---------------------------------------------
            return s_sNomBase;
        }
        //---------------------------------------------------d-
        // Requête SELECT retournant un dataset
        //---------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet doREQ_SEL_DS(string sRequete, string sNomTable)
        {
            // The adapter opens and closes the connection itself during Fill; any exception from
            // Fill reaches the caller after the adapter is disposed.
            OleDbDataAdapter objAdapter = new OleDbDataAdapter(sRequete, s_sNomBase);
            DataSet objSet = new DataSet();

            try
            {
                // Fill stores the result under the name sNomTable inside the DataSet.
                objAdapter.Fill(objSet, sNomTable);
                return objSet;
            }
            finally
            {
                objAdapter.Dispose();
            }
        }
        //---------------------------------------------
        // Requête SELECT retournant un dataset
        //---------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataSet do_REQ_SEL_DS(string sRequete, string sNomTable)
        {
          

            // Unlike doREQ_SEL_DS, the connection string is rebuilt from the settings on every
            // call, so this works without an instance.
            OleDbDataAdapter objAdapter = new OleDbDataAdapter(sRequete, GetConnection());
            DataSet objSet = new DataSet();

            try
            {
                objAdapter.Fill(objSet, sNomTable);
                return objSet;
            }
            finally
            {
                objAdapter.Dispose();
            }
        } //fin do_REQ_SEL_DS()


        
      

        //---------------------------------------------
        // Requête SELECT retournant une dataTable
        //---------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable doREQ_SEL_DT(string sRequete, string sNomTable)
        {
         

            OleDbDataAdapter objAdapter = new OleDbDataAdapter(sRequete, s_sNomBase);
            DataSet objSet = new DataSet();

            try
            {
                objAdapter.Fill(objSet, sNomTable);
                // Looks the table up by the name Fill gave it.
                return objSet.Tables[sNomTable];
            }
            catch (Exception Err)
            {
                // Errors are shown to the user and turned into a null result, so callers must test
                // for null rather than catch.
                MessageBox.Show(Err.Message);
                return null;
            }
            finally
            {
                objAdapter.Dispose();
            }
        }



        //---------------------------------------------
        // Requête ACTION (update, delete, insert) Connexion avec la base generique for c# 
        //---------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool doREQ_ACT(string sRequete, params object[] tValeurs)
        {


            OleDbConnection connect = new OleDbConnection(s_sNomBase);
            // OLE DB parameters are positional: the names are ignored and each value fills the
            // next ? in order, so tValeurs must match the placeholders one for one; with no values
            // the text runs as written.
            OleDbCommand objCmd = new OleDbCommand(sRequete, connect);
            // Valeurs des paramètres ? de la requête, dans leur ordre
            foreach (object oValeur in tValeurs)
                objCmd.Parameters.AddWithValue("?", oValeur);
            try
            {
                // A timeout of zero makes the command wait without limit.
                objCmd.CommandTimeout = 0;
                connect.Open();
                objCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the caller sees false.
                Console.WriteLine(ex);
           
                return false;
            }
            finally
            {
                objCmd.Dispose();
                // Closing in finally releases the connection on both the success and failure
                // paths.
                connect.Close();
            }
        }//fin doREQ_ACT()

     
      
        

        //---------------------------------------------
        // Test si la  table existe dans le fichier MDB
        //---------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool do_REQ_TableExiste (string NomTable)
        {
           

            OleDbConnection objConnect = new OleDbConnection(s_sNomBase);
            bool Existe = false;
            using (OleDbConnection connection = new OleDbConnection(s_sNomBase))
                try
                {
                    connection.Open();
                    // The Tables schema rowset lists one row per table; column index 2 is
                    // TABLE_NAME.
                    DataTable tables = connection.GetSchema("Tables");
                    foreach (DataRow row in tables.Rows)
                    {
                        // The comparison is exact and case-sensitive, so a name differing only in
                        // case gives false.
                        if (row.ItemArray[2].ToString() == NomTable)
                        {
                            Existe = true;
                            break;
                        }
                    }
                }
                catch (Exception Err)
                {
                    // Open or schema errors reach the caller instead of yielding false.
                    throw Err;
                }
                finally
                {
                    connection.Close();
                }
                return Existe;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object doREQ_SEL (string sRequete)
        {
         

            OleDbConnection objConnect = new OleDbConnection(s_sNomBase);
            OleDbCommand objCmd = new OleDbCommand(sRequete, objConnect);
            try
            {
                objCmd.CommandTimeout = 0;
                objConnect.Open();
                // ExecuteScalar yields the first column of the first row, or null when the query
                // returns no rows.
                return objCmd.ExecuteScalar();
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                objCmd.Dispose();
                objConnect.Close();
            }
        }// fin doREQ_SEL ()

        //---------------------------------------------
        // Importation d'un fichier
        //---------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ImporterFichier(string sNomFichier, string sNomTable, int iTypBD)
        {
           

            string sRequete = "";
            FileInfo oFichier = new FileInfo(sNomFichier);
            // iTypBD chooses the source: 1 reads a semicolon-delimited text file with no header
            // row through the Text driver, 2 reads the file by its full path, and any other value
            // returns false before the database is touched.
            switch (iTypBD)
            {
                case 1 ://Jet 4.0
                    // SELECT INTO creates sNomTable from the file; with HDR=NO the first line is
                    // read as data, not as column names.
                    sRequete = "SELECT * INTO [" + sNomTable + "] FROM [Text;Database=" + oFichier.DirectoryName + ";HDR=NO;FORMAT=Delimited(;)].[" + oFichier.Name + "]";
                    break;
                case 2://Excel
                    sRequete = "SELECT * INTO [" + sNomTable + "] FROM [" + oFichier.DirectoryName + "\\" + oFichier.Name + "]";
                    break;
                default:
                    return false;
            }
            //----------------------
            // Exécution de la requête
            //----------------------
            doREQ_ACT("drop table " + sNomTable);
            // The preceding drop clears any earlier table so SELECT INTO can create it anew; its
            // false result when the table is absent is ignored, and only the import result is
            // returned.
            return doREQ_ACT(sRequete);
        }//fin ImporterFichier()

        //---------------------------------------------
        // Requête ACTION (update, delete, insert) Connexion avec s_sNomBase
        //---------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool do_REQ(string sRequete)
        {
           
            // Rebuilds the connection string on each call, so the static helpers work without an
            // instance.
            OleDbConnection connect = new OleDbConnection(GetConnection());
            OleDbCommand objCmd = new OleDbCommand(sRequete, connect);
            try
            {
                objCmd.CommandTimeout = 0;
                connect.Open();
                objCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                return false;
            }
            finally
            {
                objCmd.Dispose();
                connect.Close();
            }
        }
        //---------------------------------------------
        // DELETE Requete
        //---------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool do_REQ_SUPPRESSION(string sNomTable, string[] sChampsCondition, string[] sValeursCondition)
        {
            
            try
            {
                
                string Condition = "";
                //----------------------
                // Condition
                //----------------------
                string sRequete;
                // A single condition goes through LitteralCondition, so numbers stay unquoted:
                // fields {Id} and values {12} give DELETE FROM T WHERE Id = 12.
                if (sChampsCondition.Length == 1)
                {
                    Condition = Condition + sChampsCondition[0] +" = " + LitteralCondition(sValeursCondition[0]) + "";
                }
                else
                {
                    // Several conditions are joined with and, and each value is always quoted with
                    // embedded quotes doubled: {A, B} and {x, O'Neil} give A = 'x' and B =
                    // 'O''Neil'. An empty array leaves the WHERE clause empty, so the statement
                    // fails and false is returned.
                    for (int i = 0; i < sChampsCondition.Length; i++)
                    {
                        if (i == 0)
                        {
                            Condition = Condition + sChampsCondition[i] + " = '" + sValeursCondition[i].Replace("'", "''") + "'";
                        }
                        else
                        {
                            Condition = Condition + " and " + sChampsCondition[i] + " = '" + sValeursCondition[i].Replace("'", "''") + "'";
                        }
                    }
                }
                //----------------------
                // Requête SQL
                //----------------------
                sRequete = "DELETE FROM " + sNomTable + " WHERE " + Condition;
                // Execute
                if (do_REQ(sRequete))
                {
                    // A modal confirmation appears on success only, so this call blocks until the
                    // user closes it; failures show nothing.
                    System.Windows.Forms.MessageBox.Show("OK", "OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
                return false;
            }
            catch
            {
                // Null arrays, a value array shorter than the field array, or a null value throw
                // while the text is built and end here as false.
                return false;
            }
        }
        //---------------------------------------------
        // INSERT Requete
        //---------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool do_REQ_AJOUT(string sNomTable, string[] sChamps, string[] sValeurs)
        {
          
            try
            {
               
                // Every value is inserted as a quoted text literal, numbers included: fields {Nom,
                // Age} with {Dupont, 30} give INSERT INTO T(Nom, Age) VALUES('Dupont', '30'). The
                // arrays are paired by index, so sValeurs needs at least as many entries as
                // sChamps.
                string sChampsAj = "(";
                string sValDef = "(";
                //----------------------
                // Les champs
                //----------------------
                for (int i = 0; i < sChamps.Length; i++)
                    if (i == 0)
                    {
                        sChampsAj = sChampsAj + sChamps[i];
                        sValDef = sValDef + "'" + sValeurs[i].Replace("'", "''") + "'";
                    }
                    else
                    {
                        sChampsAj = sChampsAj + ", " + sChamps[i];
                        sValDef = sValDef + ", '" + sValeurs[i].Replace("'", "''") + "'";
                    }
                //----------------------
                // Les valeurs 
                //----------------------
                sChampsAj = sChampsAj + ")";
                sValDef = sValDef + ")";
                // No space separates the table name from the opening parenthesis of the field
                // list.
                string sRequete = "INSERT INTO " + sNomTable + sChampsAj + " VALUES" + sValDef;
                //----------------------
                // Exécution de la requête
                //----------------------
                if (do_REQ(sRequete))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        //---------------------------------------------
        // UPDATE Requete
        //---------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool do_REQ_MODIFICATION(string sNomTable, string[] sChampsCondition, string[] sValeursCondition, string[] sChamps, string[] sValeurs)
        {
           
            try
            {
                string Condition = "";
                string sChampsUpd = "";
                //----------------------
                // Les modifications
                //----------------------
                for (int i = 0; i < sChamps.Length; i++)
                    if (i == 0)
                    {
                        // SET values are always quoted, unlike a lone WHERE value.
                        sChampsUpd = sChampsUpd + sChamps[i] + " = '" + sValeurs[i].Replace("'", "''") + "'";
                    }
                    else
                    {
                        sChampsUpd = sChampsUpd + ", " + sChamps[i] + " = '" + sValeurs[i].Replace("'", "''") + "'";
                    }
                //----------------------
                // Condition
                //----------------------
                if (sChampsCondition.Length == 1)
                {
                    // The WHERE clause follows the same rules as do_REQ_SUPPRESSION: one condition
                    // goes through LitteralCondition, while several are joined with and and always
                    // quoted.
                    Condition = Condition + sChampsCondition[0]  + " = " +  LitteralCondition(sValeursCondition[0]) + "" ;
                }
                else
                {
                    for (int i = 0; i < sChampsCondition.Length; i++)
                    {
                        if (i == 0)
                        {
                            Condition = Condition + sChampsCondition[i] + " = '" + sValeursCondition[i].Replace("'", "''") + "'" ;
                        }
                        else
                        {
                            Condition = Condition + " and " + sChampsCondition[i]  + " = '" +  sValeursCondition[i].Replace("'", "''") + "'" ;
                        }
                    }
                }
                //----------------------
                // Requête SQL
                //----------------------
                string sRequete= "UPDATE " + sNomTable + " SET " + sChampsUpd + " WHERE " + Condition;

                if (do_REQ(sRequete))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                // Index or null errors while building the text end here as false; database errors
                // already come back as false from do_REQ.
                return false;
            }
        }

        //---------------------------------------------
        // Valeur de condition : nombre tel quel, chaîne entre quotes
        //---------------------------------------------
        private static string LitteralCondition(string sValeur)
        {
            decimal dNombre;
            // Only an optional sign, digits and a dot are accepted under invariant culture: 12 and
            // -3.5 pass unchanged, while 1,000, 1e5 or a value with surrounding spaces is quoted
            // as text.
            if (decimal.TryParse(sValeur, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dNombre))
            {
                return sValeur;
            }
            // A value already wrapped in quotes whose inner quotes are all doubled is kept:
            // 'O''Neil' stays as is, but 'a'b' has a lone inner quote and is wrapped again as
            // '''a''b'''.
            if (sValeur.Length >= 2 && sValeur.StartsWith("'") && sValeur.EndsWith("'")
                && sValeur.Substring(1, sValeur.Length - 2).Replace("''", "").IndexOf('\'') < 0)
            {
                return sValeur;
            }
            // Anything else is quoted with its quotes doubled, so O'Neil becomes 'O''Neil'. A null
            // value fails TryParse and then throws on Length, which the calling helpers turn into
            // false.
            return "'" + sValeur.Replace("'", "''") + "'";
        }
    }
}
