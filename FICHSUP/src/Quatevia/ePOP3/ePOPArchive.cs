/*
 * Builds and checks a zip holding a text description of the archive plus a list of added files.
 * The caller sets the string properties and adds paths with ajoutFichier. construitArchive writes
 * the description into RepertoireTemporaire, zips it first and then each file under its bare name,
 * and deletes the temporary description. verifieArchive looks for the same entry names in a given
 * zip, and razArchive empties the list so the object can be reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Quatevia.ePOP3
{
    /// <summary>
    /// Archive ePOP : fichier zip des fichiers ajoutés et d'un fichier de description (DatafileName)
    /// qui reprend les propriétés de l'archive
    /// </summary>
    public class ePOPArchive
    {
        #region Propriétés
        public string Annee { get; set; }
        public string ApplicationCible { get; set; }
        public string ApplicationGeneratrice { get; set; }
        public string ChampPMSI { get; set; }
        public string Statut { get; set; }
        public string Finess { get; set; }
        public string NbPartiesArchive { get; set; }
        public string NumeroArchive { get; set; }
        public string Periode { get; set; }
        public string SignatureApplicationGeneratrice { get; set; }
        public string TypeArchive { get; set; }
        public string ArchiveID { get; set; }
        public string DatafileName { get; set; }
        public string Commentaire { get; set; }
        public string ArchiveFilePath { get; set; }
        public string RepertoireTemporaire { get; set; }
        #endregion

        /// <summary>
        /// Paths in the order they were added; duplicates are kept.
        /// </summary>
        private List<string> _lFichiers = new List<string>();

        public void ajoutFichier(string sFichier)
        {
            _lFichiers.Add(sFichier);
        }

        /// <summary>
        /// Ecrit l'archive ArchiveFilePath : la description puis chaque fichier ajouté
        /// </summary>
        public void construitArchive()
        {
            string sDescription = Path.Combine(RepertoireTemporaire, DatafileName);
            // DatafileName and RepertoireTemporaire must be set before building, because
            // DatafileName names both the temporary file and the first zip entry.
            File.WriteAllText(sDescription, Description(), Encoding.Default);
            // The previous archive is removed because FileMode.CreateNew fails when the file
            // exists. File.Delete does nothing when the file is absent.
            File.Delete(ArchiveFilePath);
            using (ZipArchive oZip = new ZipArchive(new FileStream(ArchiveFilePath, FileMode.CreateNew), ZipArchiveMode.Create))
            {
                Ajouter(oZip, sDescription, DatafileName);
                foreach (string sFichier in _lFichiers)
                    Ajouter(oZip, sFichier, Path.GetFileName(sFichier.Replace('\\', '/')));
            }
            // Reached only when zipping succeeded; after an exception the description file stays
            // in the temporary directory.
            File.Delete(sDescription);
        }

        /// <summary>
        /// Vérifie que l'archive contient la description et chaque fichier ajouté, sinon lève une exception
        /// </summary>
        public void verifieArchive(string sArchive)
        {
            using (ZipArchive oZip = ZipFile.OpenRead(sArchive))
            {
                // Only entry names are checked, not contents, so any entry with a matching name
                // counts as present.
                List<string> lAttendus = new List<string> { DatafileName };
                foreach (string sFichier in _lFichiers)
                    lAttendus.Add(Path.GetFileName(sFichier.Replace('\\', '/')));
                foreach (string sNom in lAttendus)
                    if (oZip.GetEntry(sNom) == null)
                        throw new Exception("Archive " + sArchive + " incomplète : " + sNom + " absent.");
            }
        }

        /// <summary>
        /// Vide la liste des fichiers de l'archive
        /// </summary>
        public void razArchive()
        {
            _lFichiers.Clear();
        }

        private static void Ajouter(ZipArchive oZip, string sFichier, string sNom)
        {
            using (Stream oEntree = oZip.CreateEntry(sNom).Open())
            using (FileStream oSource = File.OpenRead(sFichier))
                oSource.CopyTo(oEntree);
        }

        private string Description()
        {
            StringBuilder sTexte = new StringBuilder();
            // Every public property except the two paths is written as Name=value, including
            // DatafileName itself. A null value gives "Name=".
            foreach (System.Reflection.PropertyInfo oPropriete in GetType().GetProperties())
                if (oPropriete.Name != "ArchiveFilePath" && oPropriete.Name != "RepertoireTemporaire")
                    sTexte.AppendLine(oPropriete.Name + "=" + oPropriete.GetValue(this, null));
            return sTexte.ToString();
        }
    }
}
