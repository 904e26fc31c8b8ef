namespace QUATEVIADesign
{
    /// <summary>
    /// Export de la bibliothèque graphique (seulement déclaré par MenuPrincipal).
    /// </summary>
    public class Export
    {
    }
}
