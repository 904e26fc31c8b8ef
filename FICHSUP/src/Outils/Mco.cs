namespace Outils
{
    /// <summary>
    /// Valeurs des colonnes d'activité (Mco, Mco_Smur) de la référence FINESS
    /// </summary>
    public static class Mco
    {
        // Pas d'activité : colonne vide
        public const string Aucune = "";
    }
}
