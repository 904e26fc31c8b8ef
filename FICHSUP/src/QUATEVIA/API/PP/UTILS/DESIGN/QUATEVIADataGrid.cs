using System.Windows.Forms;

namespace QUATEVIA.API.PP.UTILS.DESIGN
{
    /// <summary>
    /// Grille (DataGrid) de la bibliothèque graphique.
    /// </summary>
    public class QUATEVIADataGrid : DataGrid
    {
    }
}
