/*
 * Replaces a table with the contents of a semicolon-delimited text file, using the connection
 * string given at construction. ImporterFichier drops the table and then recreates it with one
 * SELECT INTO. Each statement goes through Executer, which reports any failure as false instead of
 * throwing.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace QUATEVIA.API.PP.UTILS.BD
{
    /// <summary>
    /// Importation de fichiers texte dans la base dont la chaîne de connexion est fournie
    /// </summary>
    public class BDLib
    {
        #region Propriétés
        private string _sConnexion;
        #endregion

        public BDLib(string sConnexion)
        {
            _sConnexion = sConnexion;
        }

        //---------------------------------------------
        // Importation d'un fichier texte (Jet 4.0) dans la table sNomTable, remplacée si elle existe
        //---------------------------------------------
        public bool ImporterFichier(string sNomFichier, string sNomTable, int iTypBD)
        {
            // Only type 1 is handled; any other value returns false before the base is touched.
            if (iTypBD != 1)
                return false;
            FileInfo oFichier = new FileInfo(sNomFichier);
            // The result is ignored: if the table does not exist yet, the drop fails and the
            // import still goes on.
            Executer("drop table " + sNomTable);
            // The file's folder acts as the text database and its name as the table, e.g.
            // D:\data\me.txt gives Database=D:\data and [me.txt]; HDR=NO reads the first line as
            // data.
            return Executer("SELECT * INTO [" + sNomTable + "] FROM [Text;Database=" + oFichier.DirectoryName + ";HDR=NO;FORMAT=Delimited(;)].[" + oFichier.Name + "]");
        }

        /// <summary>
        /// A fresh connection is opened for each statement and closed by the using blocks, even on
        /// error.
        /// </summary>
        private bool Executer(string sRequete)
        {
            using (OleDbConnection oConnexion = new OleDbConnection(_sConnexion))
            using (OleDbCommand oCommande = new OleDbCommand(sRequete, oConnexion))
            {
                try
                {
                    oConnexion.Open();
                    oCommande.ExecuteNonQuery();
                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    return false;
                }
            }
        }
    }
}
