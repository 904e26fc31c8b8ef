using System;

namespace FICHSUP.Fichiers
{
    /// <summary>
    /// Data structure representing Fichier
    /// </summary>
    public abstract class CFichier
    {
        #region enums
        /// <summary>
        /// Indef is the type set by every constructor that does not receive an explicit type.
        /// </summary>
        public enum LstTypeFic
        {
            Indef,
            Xml,
            Zip,
            Texte
        };
        #endregion


        #region Proprietees

        private string filNom;
        /// <summary>
        /// Gets the FileName.
        /// </summary>
        public string FileName
        {
            get
            {
                // Throws only when the name is null. The parameterless constructor stores "", so
                // it returns an empty name rather than throwing.
                if (filNom != null)
                    return filNom;
                else
                    throw (new System.IO.FileNotFoundException("Le nom du chemin du fichier n'est pas defini"));
            }
        }

        private string filRep;
        /// <summary>
        /// Gets the FolderPath.
        /// </summary>
        public string FolderPath
        {
            get
            {
                if (filRep != null)
                    return filRep;
                else
                    throw (new System.IO.DirectoryNotFoundException("Le nom du chemin du repertoire n'est pas defini"));
            }
        }
        /// <summary>
        /// Holds the last path built by FullPath and is rebuilt on every read of that property.
        /// </summary>
        private string RepQualifie;
        /// <summary>
        /// Gets the FullPath.
        /// </summary>
        public string FullPath
        {
            get
            {
                // The file name is checked before the folder, so when both are null the file error
                // is the one reported.
                if (filNom == null)
                    throw (new System.IO.FileNotFoundException("Le nom du chemin du fichier n'est pas defini"));
                if (filRep == null)
                    throw (new System.IO.DirectoryNotFoundException("Le nom du chemin du repertoire n'est pas defini"));
                // A backslash is added only when the folder lacks one. For example, "C:\data" with
                // "a.txt" and "C:\data\" with "a.txt" both give "C:\data\a.txt".
                if (FolderPath.EndsWith("\\"))
                    RepQualifie = filRep + filNom;
                else
                    RepQualifie = filRep + "\\" + filNom;
                return RepQualifie;
            }
        }

        /// <summary>
        /// Derived classes may set this directly; FileType only exposes it.
        /// </summary>
        protected CFichier.LstTypeFic typfic;
        /// <summary>
        /// Gets the FileType.
        /// </summary>
        public CFichier.LstTypeFic FileType
        {
            get
            {
                return typfic;
            }
        }

        #endregion

        #region constructors
        /// <summary>
        /// Creates a new CFichier.
        /// </summary>
        /// <accuracy>
        /// "Constructeur classe CFichier"
        /// </accuracy>
        public CFichier()
        {
            // Empty strings rather than null, so FileName and FolderPath return "" instead of
            // throwing.
            filNom = "";
            typfic = LstTypeFic.Indef;
            filRep = "";
        }
        /// <summary>
        /// Creates a new CFichier.
        /// </summary>
        /// <accuracy>
        /// "Constructeur classe CFichier.
        /// "
        /// </accuracy>
        /// <param name="sNom">
        /// Configure le nom du fichier : String
        /// </param>
        /// <param name="sChemin">
        /// Configure le chemin du ficher : String
        /// </param>
        public CFichier(string sNom, string sChemin)
        {
            // Null arguments are stored as given and make the path getters throw later.
            filNom = sNom;
            typfic = LstTypeFic.Indef;
            filRep = sChemin;
        }

        /// <summary>
        /// Creates a new CFichier.
        /// </summary>
        /// <accuracy>
        /// "Constructeur classe CFichier
        /// "
        /// </accuracy>
        /// <param name="sNom">
        /// Configure le nom du fichier : String
        /// </param>
        /// <param name="sTypFic">
        /// Configure le type de ficher : CFichier.LstTypeFic
        /// </param>
        /// <param name="sChemin">
        /// Configure le chemin du ficher : String
        /// </param>
        public CFichier(string sNom, LstTypeFic sTypFic, string sChemin)
        {
            filNom = sNom;
            typfic = sTypFic;
            filRep = sChemin;
        }

        #endregion

        #region methods

        /// <summary>
        /// Ouvre le fichier relatif a l'objet
        /// </summary>
        public abstract void Open();

        /// <summary>
        /// Verifie l'existence d'un fichier dans un repertoire donne
        /// </summary>
        /// <returns>True si existe, False sinon</returns>
        /// <accuracy>
        /// Cette methode verifie si le fichier existe dans un repertoinre donne
        /// </accuracy>
        /// <param name="sPathFic"> Chemin relatif du fichier (corespond a CFichier.FolderPath + "\" + CFichier.FileName)</param>
        public bool Exist(string sPathFic)
        {
            // A null path gives false here instead of reaching FileInfo, which would throw on
            // null.
            if (sPathFic == null)
                return false;
            System.IO.FileInfo _FileObject = new System.IO.FileInfo(sPathFic);
            if (_FileObject.Exists)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Verifie l'existence d'un repertoire
        /// </summary>
        /// <returns>True si le repertoire existe, False sinon</returns>
        /// <param name="sFolder"> Chemin du repertoire </param>
        public bool ExistFolder(string sFolder)
        {
            if (System.IO.Directory.Exists(sFolder))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Extrait le chemin et le nom du fichier d'un chemin complet
        /// </summary>
        /// <returns> Tableau de deux chaines de caracteres: Nom et Repertoire </returns>
        /// <param name="sCheminComplet"> Chemin complet du fichier </param>
        public string[] SplitFullPath(string sCheminComplet)
        {
            string[] sTabRepNom = new string[2];
            // A whitespace-only path is rejected the same way as null.
            if ((sCheminComplet == null) || (sCheminComplet.Trim() == ""))
                throw (new System.ArgumentException("Le fichier n'est pas defini", sCheminComplet));
            // Index 0 receives the name and index 1 the folder, the reverse of the argument order
            // in the constructors. For example, "C:\d\f.txt" gives [0]="f.txt" and [1]="C:\d".
            // With no backslash, [0] is the whole string and the next line throws
            // ArgumentOutOfRangeException.
            sTabRepNom[0] = sCheminComplet.Substring(sCheminComplet.LastIndexOf("\\") + 1, sCheminComplet.Length - sCheminComplet.LastIndexOf("\\") - 1);
            sTabRepNom[1] = sCheminComplet.Substring(0, sCheminComplet.LastIndexOf("\\"));

            return sTabRepNom;
        }

        /// <summary>
        /// Ferme le fichier relatif a l'objet
        /// </summary>
        public abstract void Fermer();

        /// <summary>
        /// Lit le conetnu du fichier, sous le bon format
        /// ( Le format depend du type de fichier )
        /// </summary>
        /// <returns> Contenu du fichier sous un format particulier </returns>
        /// <accuracy>
        /// Cette methode lit le contenu du fichier en respectant
        /// le format d'enregistrement propre au fichier (transforme le contenu 
        /// dans le bon type ( XML, Txt, SEP ).
        /// </accuracy>
        public abstract object Lire();

        #endregion
    }
}
