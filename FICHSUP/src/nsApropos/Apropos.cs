/*
 * About dialog showing the product name and a version read from an XML file. The path is the
 * application path joined directly to the fichierCfg app setting, so one of the two must supply
 * the separator. The version is the version attribute of the first config element; an empty or
 * absent attribute shows just "Version ". A file without any config element makes GetAttribute
 * fail on null.
 */
using System.Configuration;
using System.Windows.Forms;
using System.Xml;

namespace nsApropos
{
    /// <summary>
    /// Fenêtre A propos : nom du produit et version lue dans le fichier de configuration de l'application
    /// </summary>
    public class Apropos : Form
    {
        private Label lblProduit;
        private Label lblVersion;
        private Button btnOK;

        public Apropos(string sPathApplication)
        {
            // La version est l'attribut version de <config> du fichier fichierCfg
            XmlDocument oCfg = new XmlDocument();
            oCfg.Load(sPathApplication + ConfigurationManager.AppSettings["fichierCfg"]);
            XmlElement oConfig = (XmlElement)oCfg.GetElementsByTagName("config")[0];

            lblProduit = new Label { Text = Application.ProductName, Location = new System.Drawing.Point(12, 15), AutoSize = true, Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold) };
            lblVersion = new Label { Name = "lblVersion", Text = "Version " + oConfig.GetAttribute("version"), Location = new System.Drawing.Point(12, 45), AutoSize = true };
            // With DialogResult set to OK, the button closes the form when it is shown with
            // ShowDialog.
            btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(200, 80) };
            Controls.AddRange(new Control[] { lblProduit, lblVersion, btnOK });
            AcceptButton = btnOK;
            ClientSize = new System.Drawing.Size(290, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "A propos de " + Application.ProductName;
        }
    }
}
