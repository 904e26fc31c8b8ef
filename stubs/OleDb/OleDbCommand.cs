// Stand-in (stubs/): remplace le moteur Jet/OLE DB absent sous Mono ; transmet le SQL à SQLite (Mono.Data.Sqlite).
// OleDbCommand : exécute le SQL tel quel sur SQLite, avec ses paramètres ?, sauf l'import texte de Jet et SELECT ... INTO.
using System;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand : IDisposable
    {
        // SELECT <liste> INTO <table> FROM <reste>
        private static readonly Regex s_selectInto = new Regex(
            @"^\s*SELECT\s+(.*?)\s+INTO\s+(\[[^\]]+\]|\S+)\s+FROM\s+(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        // Paramètres positionnels (?) de la requête
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbConnection Connection { get; set; }

        // Sans effet avec SQLite, gardé pour les appelants
        public int CommandTimeout { get; set; }

        public int ExecuteNonQuery()
        {
            SqliteConnection cnx = ConnexionOuverte();
            if (ImportTexte.EstImport(CommandText))
            {
                return ImportTexte.Importer(cnx, CommandText);
            }
            using (SqliteCommand cmd = new SqliteCommand(Traduire(CommandText), cnx))
            {
                foreach (object oValeur in Parameters.Valeurs)
                    cmd.Parameters.Add(new SqliteParameter { Value = oValeur });
                return cmd.ExecuteNonQuery();
            }
        }

        // Première colonne de la première ligne, ou null
        public object ExecuteScalar()
        {
            SqliteConnection cnx = ConnexionOuverte();
            using (SqliteCommand cmd = new SqliteCommand(Traduire(CommandText), cnx))
            {
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
        }

        // SELECT ... INTO t FROM ... devient CREATE TABLE t AS SELECT ... FROM ... ; le reste passe tel quel
        internal static string Traduire(string sql)
        {
            Match m = s_selectInto.Match(sql ?? "");
            if (!m.Success)
            {
                return sql;
            }
            return "CREATE TABLE " + m.Groups[2].Value + " AS SELECT " + m.Groups[1].Value + " FROM " + m.Groups[3].Value;
        }

        private SqliteConnection ConnexionOuverte()
        {
            if (Connection == null || Connection.Sqlite == null)
            {
                throw new InvalidOperationException("La connexion n'est pas ouverte.");
            }
            return Connection.Sqlite;
        }
    }
}
