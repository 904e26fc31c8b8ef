// SQUELETTE TEMPORAIRE (à remplacer par les vraies classes puis à supprimer)
namespace QUATEVIA.API.PP.UTILS.DESIGN {
 public class QUATEVIAComboBox : System.Windows.Forms.ComboBox {}
 public class QUATEVIALabel : System.Windows.Forms.Label {}
 public class QUATEVIAButton : System.Windows.Forms.Button {}
 public class QUATEVIATextbox : System.Windows.Forms.TextBox {}
 public class QUATEVIATextboxNombre : QUATEVIATextbox {}
 public class QUATEVIATextboxMontant : QUATEVIATextbox {}
 public class QUATEVIATextboxQuantite : QUATEVIATextbox {}
 public class QUATEVIADataGrid : System.Windows.Forms.DataGrid {}
}
namespace QUATEVIADesign {
 public class FrmFS : System.Windows.Forms.Form {}
 public class QUATEVIAFormDataGridView : System.Windows.Forms.Form {}
 public class QUATEVIAForm2 : System.Windows.Forms.Form {}
 public class Export {}
}
namespace StringResources { public class StringTable {} }
namespace App.Startup.AppBootstrap { public class StartupHelper {} }
