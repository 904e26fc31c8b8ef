// Stand-in (stubs/): remplace le moteur Jet/OLE DB absent sous Mono ; transmet le SQL à SQLite (Mono.Data.Sqlite).
// OleDbParameterCollection : valeurs des paramètres positionnels (?) d'une commande, dans leur ordre.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public class OleDbParameterCollection
    {
        internal List<object> Valeurs { get; } = new List<object>();

        // Comme avec Jet, le nom est sans effet : seul l'ordre compte
        public void AddWithValue(string parameterName, object value)
        {
            Valeurs.Add(value);
        }
    }
}
