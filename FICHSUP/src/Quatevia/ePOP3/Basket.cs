using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Quatevia.ePOP3
{
    /// <summary>
    /// Panier ePOP : liste d'archives à transmettre
    /// </summary>
    public partial class Basket
    {
        private string _sNom;
        private List<string> _lFichiers = new List<string>();

        public Basket(string sNom)
        {
            _sNom = sNom;
        }

        public void AddFile(string sFichier)
        {
            _lFichiers.Add(sFichier);
        }

        /// <summary>
        /// Copie les archives du panier absentes de sRepertoire et y écrit la liste du panier (panier.lst)
        /// </summary>
        public void Export(string sRepertoire)
        {
            List<string> lNoms = new List<string>();
            foreach (string sFichier in _lFichiers)
            {
                string sCible = Path.Combine(sRepertoire, Path.GetFileName(sFichier.Replace('\\', '/')));
                if (!File.Exists(sCible))
                    File.Copy(sFichier, sCible);
                lNoms.Add(Path.GetFileName(sCible));
            }
            File.WriteAllLines(Path.Combine(sRepertoire, _sNom + "panier.lst"), lNoms.ToArray(), Encoding.Default);
        }
    }
}
