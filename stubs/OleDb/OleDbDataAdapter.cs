// Stand-in (stubs/): remplace le moteur Jet/OLE DB absent sous Mono ; transmet le SQL à SQLite (Mono.Data.Sqlite).
// OleDbDataAdapter : remplit une table d'un DataSet avec le résultat d'un SELECT exécuté par SQLite.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter : IDisposable
    {
        private readonly string _sql;
        private readonly string _connectionString;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            _sql = selectCommandText;
            _connectionString = selectConnectionString;
        }

        // Ouvre la base, exécute la requête et remplit la table nommée ; une requête en échec lève une exception
        public int Fill(DataSet dataSet, string srcTable)
        {
            using (OleDbConnection cnx = new OleDbConnection(_connectionString))
            {
                cnx.Open();
                using (SqliteCommand cmd = new SqliteCommand(_sql, cnx.Sqlite))
                using (SqliteDataAdapter adaptateur = new SqliteDataAdapter(cmd))
                {
                    return adaptateur.Fill(dataSet, srcTable);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
