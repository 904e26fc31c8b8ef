// Stand-in (stubs/): remplace le moteur Jet/OLE DB absent sous Mono ; transmet le SQL à SQLite (Mono.Data.Sqlite).
// OleDbConnection : ouvre le fichier de base (.mdb, en réalité une base SQLite) désigné par "Data Source".
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private SqliteConnection _sqlite;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        // Connexion SQLite sous-jacente (null tant que la connexion n'est pas ouverte)
        internal SqliteConnection Sqlite
        {
            get { return _sqlite; }
        }

        // Chemin du fichier de base : valeur de "Data Source", antislashs changés en '/',
        // les autres clés (Provider=...) sont ignorées.
        internal static string CheminBase(string connectionString)
        {
            foreach (string partie in (connectionString ?? "").Split(';'))
            {
                int i = partie.IndexOf('=');
                if (i < 0) continue;
                string cle = partie.Substring(0, i).Trim();
                if (string.Equals(cle, "Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    return partie.Substring(i + 1).Trim().Trim('"').Replace('\\', '/');
                }
            }
            return "";
        }

        public void Open()
        {
            string chemin = CheminBase(ConnectionString);
            // Comme Jet : une base absente ne s'ouvre pas (SQLite ne doit pas créer de fichier vide)
            if (chemin == "" || !File.Exists(chemin))
            {
                throw new InvalidOperationException("Fichier de base introuvable : '" + chemin + "'.");
            }
            _sqlite = new SqliteConnection("Data Source=" + chemin + ";Version=3;FailIfMissing=True");
            _sqlite.Open();
        }

        public void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Close();
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        // Seul "Tables" est pris en charge : colonnes comme OLE DB, le nom de la table en index 2
        public DataTable GetSchema(string collectionName)
        {
            if (!string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("GetSchema : collection non gérée : " + collectionName);
            }
            if (_sqlite == null)
            {
                throw new InvalidOperationException("GetSchema : la connexion n'est pas ouverte.");
            }
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_CATALOG", typeof(string));
            dt.Columns.Add("TABLE_SCHEMA", typeof(string));
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("TABLE_TYPE", typeof(string));
            using (SqliteCommand cmd = new SqliteCommand(
                "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%' ORDER BY name", _sqlite))
            using (SqliteDataReader lecteur = cmd.ExecuteReader())
            {
                while (lecteur.Read())
                {
                    dt.Rows.Add(null, null, lecteur.GetString(0), "TABLE");
                }
            }
            return dt;
        }
    }
}
