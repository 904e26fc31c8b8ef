// Stand-in (stubs/): remplace le moteur Jet/OLE DB absent sous Mono ; transmet le SQL à SQLite (Mono.Data.Sqlite).
// ImportTexte : imite l'import texte de Jet
//   SELECT * INTO [t] FROM [Text;Database=<rép>;HDR=NO;FORMAT=Delimited(x)].[<fichier>]
// en lisant <rép>/schema.ini (section [<fichier>]) puis en créant la table t dans SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class ImportTexte
    {
        private static readonly Regex s_import = new Regex(
            @"^\s*SELECT\s+\*\s+INTO\s+(\[[^\]]+\]|\S+)\s+FROM\s+\[Text;([^\]]*)\]\.\[([^\]]+)\]\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // Description d'une colonne (entrée ColN= du schema.ini, ou F1..Fn par défaut)
        private class Colonne
        {
            public string Nom;
            public string TypeSql = "TEXT";
            public int Largeur;
        }

        public static bool EstImport(string sql)
        {
            return sql != null && s_import.IsMatch(sql);
        }

        // Retourne le nombre de lignes importées ; lève une exception si le fichier n'existe pas
        public static int Importer(SqliteConnection cnx, string sql)
        {
            Match m = s_import.Match(sql);
            string table = m.Groups[1].Value.Trim('[', ']');
            string options = m.Groups[2].Value;

            // Paramètres donnés dans le SQL
            string repertoire = Valeur(options, @"Database=([^;]*)");
            bool entete = Valeur(options, @"HDR=(\w+)").Equals("YES", StringComparison.OrdinalIgnoreCase);
            char separateur = ',';
            string format = Valeur(options, @"FORMAT=(\w+(?:\(.\))?)");
            if (format != "") separateur = Separateur(format, separateur);
            bool largeurFixe = false;

            // Chemin du fichier (antislashs changés en '/', y compris dans le nom du fichier)
            string chemin = (repertoire + "/" + m.Groups[3].Value).Replace('\\', '/');
            if (!File.Exists(chemin))
            {
                throw new FileNotFoundException("Import texte : fichier introuvable : " + chemin, chemin);
            }
            // The CharacterSet entry of schema.ini is not read here: the file is always decoded as
            // code page 1252 when available. Jet, by contrast, honours CharacterSet.
            Encoding encodage = EncodageAnsi();

            // Section du schema.ini correspondant au fichier (nom comparé sans tenir compte de la casse)
            SortedDictionary<int, Colonne> colonnes = new SortedDictionary<int, Colonne>();
            string schema = Path.Combine(Path.GetDirectoryName(chemin), "schema.ini");
            if (File.Exists(schema))
            {
                string nomFichier = Path.GetFileName(chemin);
                bool dansSection = false;
                foreach (string brute in File.ReadAllLines(schema, encodage))
                {
                    string ligne = brute.Trim();
                    if (ligne.StartsWith("["))
                    {
                        dansSection = string.Equals(ligne.Trim('[', ']').Trim(), nomFichier, StringComparison.OrdinalIgnoreCase);
                        continue;
                    }
                    int egal = ligne.IndexOf('=');
                    if (!dansSection || egal < 0) continue;
                    string cle = ligne.Substring(0, egal).Trim().ToLowerInvariant();
                    string val = ligne.Substring(egal + 1).Trim();
                    int numero;
                    if (cle == "colnameheader")
                    {
                        entete = val.Equals("True", StringComparison.OrdinalIgnoreCase);
                    }
                    else if (cle == "format")
                    {
                        largeurFixe = val.Equals("FixedLength", StringComparison.OrdinalIgnoreCase);
                        separateur = Separateur(val, separateur);
                    }
                    else if (cle.StartsWith("col") && int.TryParse(cle.Substring(3), out numero))
                    {
                        colonnes[numero] = LireColonne(val);
                    }
                }
            }

            // Lecture des lignes du fichier (CR final retiré, lignes vides ignorées)
            List<string[]> lignes = new List<string[]>();
            int maxChamps = 0;
            foreach (string brute in File.ReadAllText(chemin, encodage).Split('\n'))
            {
                string ligne = brute.TrimEnd('\r');
                if (ligne.Length == 0) continue;
                // Delimited lines are split on every separator with no text qualifier. Jet, by
                // default, removes double quotes around fields and keeps separators that appear
                // inside them.
                string[] champs = largeurFixe ? Decouper(ligne, colonnes.Values) : ligne.Split(separateur);
                maxChamps = Math.Max(maxChamps, champs.Length);
                lignes.Add(champs);
            }

            // Colonnes : celles du schema.ini, sinon F1..Fn (texte), noms éventuels pris dans l'en-tête
            List<Colonne> liste = new List<Colonne>(colonnes.Values);
            // Without ColN entries, every column is created as TEXT here. Jet instead guesses
            // column types from the rows it scans, as set by MaxScanRows.
            if (liste.Count == 0)
            {
                for (int i = 1; i <= maxChamps; i++)
                {
                    Colonne c = new Colonne();
                    c.Nom = "F" + i;
                    if (entete && lignes.Count > 0 && i <= lignes[0].Length && lignes[0][i - 1].Trim() != "")
                        c.Nom = lignes[0][i - 1].Trim();
                    liste.Add(c);
                }
            }
            if (entete && lignes.Count > 0) lignes.RemoveAt(0);
            if (liste.Count == 0)
            {
                throw new InvalidOperationException("Import texte : aucune colonne dans " + chemin);
            }

            // Création de la table et insertion des lignes en une transaction
            StringBuilder creation = new StringBuilder("CREATE TABLE [" + table + "] (");
            StringBuilder insertion = new StringBuilder("INSERT INTO [" + table + "] VALUES (");
            for (int i = 0; i < liste.Count; i++)
            {
                string virgule = i == 0 ? "" : ", ";
                creation.Append(virgule + "[" + liste[i].Nom + "] " + liste[i].TypeSql);
                insertion.Append(virgule + "@p" + i);
            }
            creation.Append(")");
            insertion.Append(")");

            using (SqliteTransaction transaction = cnx.BeginTransaction())
            {
                using (SqliteCommand cmd = new SqliteCommand(creation.ToString(), cnx, transaction))
                {
                    cmd.ExecuteNonQuery();
                }
                using (SqliteCommand cmd = new SqliteCommand(insertion.ToString(), cnx, transaction))
                {
                    for (int i = 0; i < liste.Count; i++)
                    {
                        cmd.Parameters.Add(new SqliteParameter("@p" + i));
                    }
                    foreach (string[] champs in lignes)
                    {
                        for (int i = 0; i < liste.Count; i++)
                        {
                            string v = i < champs.Length ? champs[i] : null;
                            if (v != null && liste[i].TypeSql != "TEXT")
                            {
                                v = v.Trim();
                                if (liste[i].TypeSql == "DOUBLE") v = v.Replace(',', '.');
                            }
                            cmd.Parameters[i].Value = string.IsNullOrEmpty(v) ? (object)DBNull.Value : v;
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
            return lignes.Count;
        }

        // Valeur du premier groupe d'une expression dans les options, ou ""
        private static string Valeur(string texte, string motif)
        {
            Match m = Regex.Match(texte, motif, RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        // Séparateur d'après Delimited(c), TabDelimited ou CSVDelimited ; sinon celui déjà connu
        private static char Separateur(string format, char parDefaut)
        {
            Match m = Regex.Match(format, @"^Delimited\s*\((.)\)", RegexOptions.IgnoreCase);
            if (m.Success) return m.Groups[1].Value[0];
            if (format.Equals("TabDelimited", StringComparison.OrdinalIgnoreCase)) return '\t';
            if (format.Equals("CSVDelimited", StringComparison.OrdinalIgnoreCase)) return ',';
            return parDefaut;
        }

        // "NOM Type [Width n]" (nom éventuellement entre guillemets)
        private static Colonne LireColonne(string val)
        {
            Colonne c = new Colonne();
            string reste = val;
            if (val.StartsWith("\"") && val.IndexOf('"', 1) > 0)
            {
                c.Nom = val.Substring(1, val.IndexOf('"', 1) - 1);
                reste = val.Substring(val.IndexOf('"', 1) + 1);
            }
            string[] mots = reste.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int debut = 0;
            if (c.Nom == null)
            {
                c.Nom = mots.Length > 0 ? mots[0] : "";
                debut = 1;
            }
            if (mots.Length > debut) c.TypeSql = TypeSql(mots[debut]);
            for (int i = debut; i < mots.Length - 1; i++)
            {
                if (mots[i].Equals("Width", StringComparison.OrdinalIgnoreCase)) int.TryParse(mots[i + 1], out c.Largeur);
            }
            return c;
        }

        // Type Jet vers type SQLite (correspondance approximative)
        private static string TypeSql(string typeJet)
        {
            switch (typeJet.ToLowerInvariant())
            {
                case "byte": case "short": case "integer": case "long": case "bit": case "boolean":
                    return "INTEGER";
                case "single": case "double": case "float": case "currency": case "decimal": case "numeric":
                    return "DOUBLE"; // affinité REAL ; Mono.Data.Sqlite le lit en Double
                default:
                    return "TEXT";
            }
        }

        // Découpage d'une ligne à largeur fixe selon les Width des colonnes (espaces retirés)
        private static string[] Decouper(string ligne, IEnumerable<Colonne> colonnes)
        {
            List<string> champs = new List<string>();
            int position = 0;
            foreach (Colonne c in colonnes)
            {
                if (position >= ligne.Length)
                {
                    champs.Add(null);
                }
                else
                {
                    champs.Add(ligne.Substring(position, Math.Min(c.Largeur, ligne.Length - position)).Trim());
                }
                position += c.Largeur;
            }
            return champs.ToArray();
        }

        // Jet lit les fichiers en ANSI : windows-1252 si disponible, sinon l'encodage par défaut
        private static Encoding EncodageAnsi()
        {
            try
            {
                return Encoding.GetEncoding(1252);
            }
            catch (Exception)
            {
                return Encoding.Default;
            }
        }
    }
}
