using System.Windows.Forms;

namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Libellé de la bibliothèque graphique.
    /// </summary>
    public class QUATEVIALabel : Label
    {
    }
}
