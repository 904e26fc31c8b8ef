using System.Windows.Forms;

namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Bouton de la bibliothèque graphique.
    /// </summary>
    public class QUATEVIAButton : Button
    {
    }
}
