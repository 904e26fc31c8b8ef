using System.Windows.Forms;

namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Liste déroulante de la bibliothèque graphique (nom complet comparé en chaîne dans Util et CMetier).
    /// </summary>
    public class QUATEVIAComboBox : ComboBox
    {
    }
}
