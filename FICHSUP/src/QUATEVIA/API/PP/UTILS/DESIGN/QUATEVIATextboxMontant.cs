namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Zone de texte pour un montant.
    /// </summary>
    public class QUATEVIATextboxMontant : QUATEVIATextbox
    {
    }
}
