namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Zone de texte pour un nombre.
    /// </summary>
    public class QUATEVIATextboxNombre : QUATEVIATextbox
    {
    }
}
