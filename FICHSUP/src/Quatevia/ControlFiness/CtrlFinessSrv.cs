using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Quatevia.ControlFiness
{
    /// <summary>
    /// Colonnes de recherche de la référence FINESS ; plusieurs noms désignent la même colonne
    /// </summary>
    public enum NomColonne
    {
        // Numéro FINESS juridique (FINESS PMSI MCO)
        noFiness,
        Finess = noFiness,
        Mco = noFiness,
        // Numéro FINESS de l'établissement géographique
        noFinessEtablissement,
        Eta = noFinessEtablissement
    }

    /// <summary>
    /// Une ligne de la référence FINESS
    /// </summary>
    public class CtrlFiness
    {
        public string NoFiness { get; set; }
        public string NoFinessEta { get; set; }
        public string RaisonSociale { get; set; }
        public string Mco { get; set; }
        public string Mco_Smur { get; set; }
        public string Annee { get; set; }
    }

    /// <summary>
    /// Recherche dans la référence FINESS (base SQLite, table FINESS)
    /// </summary>
    public class CtrlFinessSrv
    {
        private string _sConnexion;

        public CtrlFinessSrv(string sCheminBase)
        {
            _sConnexion = "Data Source=" + sCheminBase.Replace('\\', '/') + ";FailIfMissing=True";
        }

        /// <summary>
        /// Lignes de la référence dont la colonne donnée vaut sValeur
        /// </summary>
        public List<CtrlFiness> RechListFinessParCol(NomColonne eColonne, string sValeur)
        {
            string sColonne = eColonne == NomColonne.noFinessEtablissement ? "NO_FINESS_ETA" : "NO_FINESS";
            List<CtrlFiness> lResultat = new List<CtrlFiness>();
            using (SqliteConnection oConnexion = new SqliteConnection(_sConnexion))
            using (SqliteCommand oCommande = new SqliteCommand("SELECT NO_FINESS, NO_FINESS_ETA, RAISON_SOCIALE, MCO, MCO_SMUR, ANNEE FROM FINESS WHERE " + sColonne + " = @valeur", oConnexion))
            {
                oCommande.Parameters.AddWithValue("@valeur", sValeur);
                oConnexion.Open();
                using (SqliteDataReader oLecteur = oCommande.ExecuteReader())
                {
                    while (oLecteur.Read())
                    {
                        lResultat.Add(new CtrlFiness
                        {
                            NoFiness = Convert.ToString(oLecteur[0]),
                            NoFinessEta = Convert.ToString(oLecteur[1]),
                            RaisonSociale = Convert.ToString(oLecteur[2]),
                            Mco = Convert.ToString(oLecteur[3]),
                            Mco_Smur = Convert.ToString(oLecteur[4]),
                            Annee = Convert.ToString(oLecteur[5])
                        });
                    }
                }
            }
            return lResultat;
        }
    }
}
