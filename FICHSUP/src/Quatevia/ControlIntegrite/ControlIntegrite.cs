using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Quatevia.ControlIntegrite
{
    /// <summary>
    /// Calcul de la version de contrôle (empreinte) d'une liste de fichiers
    /// </summary>
    public class ControlIntegrite
    {
        /// <summary>
        /// Empreinte MD5 du contenu des fichiers, dans l'ordre de la liste, en 32 caractères
        /// hexadécimaux ; un fichier absent n'entre pas dans le calcul.
        /// </summary>
        public static string CalculVersion(string[] sFichiers)
        {
            using (MD5 oMd5 = MD5.Create())
            {
                foreach (string sFichier in sFichiers)
                {
                    if (!File.Exists(sFichier))
                        continue;
                    byte[] oContenu = File.ReadAllBytes(sFichier);
                    oMd5.TransformBlock(oContenu, 0, oContenu.Length, null, 0);
                }
                oMd5.TransformFinalBlock(new byte[0], 0, 0);
                StringBuilder sVersion = new StringBuilder();
                foreach (byte b in oMd5.Hash)
                    sVersion.Append(b.ToString("X2"));
                return sVersion.ToString();
            }
        }
    }
}
