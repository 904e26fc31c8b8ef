using System.Windows.Forms;

namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Zone de texte de la bibliothèque graphique.
    /// </summary>
    public class QUATEVIATextbox : TextBox
    {
    }
}
