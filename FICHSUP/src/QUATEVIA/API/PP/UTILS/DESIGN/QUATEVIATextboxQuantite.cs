namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Zone de texte pour une quantité.
    /// </summary>
    public class QUATEVIATextboxQuantite : QUATEVIATextbox
    {
    }
}
