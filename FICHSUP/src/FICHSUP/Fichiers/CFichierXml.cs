using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Text;


namespace FICHSUP.Fichiers
{
    /// <summary>
    /// Class de Fichier de type Xml
    /// </summary>
	public class CFichierXml : CFichier
    {
        #region Constructeur (s) - Destructeur

        ///<summary>
        ///Constructeur de CFichierXml
        ///</summary>
        public CFichierXml()
            :base()
        {
            // The parameterless constructor has no file, so no reader is opened; DecrypteurXml
            // builds its entries this way and fills them itself.
            _Reader = null;
            Index = -1;
            NomElem = null;
            Attributs = null;
            Type = null;
            Conteneur = null;
        }

        /// <summary>
        /// Constructeur de CFichierXml.<br></br>
        /// A partir du nomde l'élément et du path on construit
        /// la classe XmlTextReader
        /// </summary>
        /// <param name="sNom">nom de l'element</param>
        /// <param name="sChemin">path du fichier</param>
        public CFichierXml(string sNom, string sChemin) : base(sNom, sChemin)
        {	// on construit le lecteur xml correspondant à path
            // Index -1 marks an object that is not an entry produced by DecrypteurXml.
            Index = -1;
            NomElem = null;
            Attributs = null;
            Type = null;
            Conteneur = null;
            typfic = CFichier.LstTypeFic.Xml;

            // When the file does not exist, _Reader stays null until Open succeeds, and Lire or
            // Reader will then fail.
            if (Exist(FullPath))
            {
                _Reader = new XmlTextReader(FullPath);
                // A null resolver stops DTDs and external entities from being fetched while
                // reading.
                _Reader.XmlResolver = null;
            }
        }

        #endregion

        #region Methodes
        /// <summary>
        /// Ouvre le fichier xml en lecture
        /// </summary>
        public override void Open()
        {
            // Each call builds a new reader over the whole file, because Lire closes the previous
            // one; a previous reader still open (the constructor's) is closed first.
            if (Exist(FullPath))
            {
                Fermer();
                _Reader = new XmlTextReader(FullPath);
                _Reader.XmlResolver = null;
            }
        }
        /// <summary>
        /// Fermeture du Xml
        /// </summary>
        public override void Fermer()  	
        {
            if (_Reader != null)
                _Reader.Close();
        }
        /// <summary>
        /// Lis le fichier xml dans une Structure Dataset
        /// </summary>
        /// <returns>Structure Dataset</returns>
        public override object Lire()
        {
            DataSet xmlstruct = new DataSet();
                
            try 
            {
                // The dataset takes its tables and columns from the file structure, so the
                // result's shape depends on the XML.
                xmlstruct.ReadXml(_Reader);

                if (xmlstruct != null)
                    return xmlstruct;
                else
                    throw new NullReferenceException("&1002");
            }
            catch (XmlException e)
            {
                // The "&1005" code is put in front of the parser's message so callers can
                // recognise an XML format error.
                throw new XmlException("&1005 : " + e.Message);
            }
            finally
            {
                // The reader is always closed, so Open must be called again before each Lire.
                _Reader.Close();
            }

        }
        /// <summary>
        /// Test valeur comme fichier xml
        /// </summary>
        /// <param name="sFic">Valeur correpondant à l'objet XmlTextReader/param>
        /// <returns>true si c'est un fichier xml</returns>
        public bool FicIsXml(object sFic)
        {
            XmlTextReader f = null;

           try {
                // Any other object, including null, is reported as not XML rather than raising an
                // error.
                if (sFic is XmlTextReader )
                {
                    f = (XmlTextReader)sFic;

                    // Only the first node is read, so a file whose later content is malformed can
                    // still return true.
                    if (f.Read()==false)
                        return false;

                    return true;
                }
                else
                    return false;
           }
              
            catch (System.Xml.XmlException)
            {
                // A parse error is turned into the "&1005" code, not into false.
                throw new XmlException("&1005");
            }
            catch (Exception er)
            {
                throw new Exception("&1009", er);
            }
            finally
            {
                // The reader belongs to the caller: it stays open when a node was read.
                if (f != null && f.ReadState != ReadState.Interactive)
                    f.Close();
            }
        }
        /// <summary>
        /// Test de la chaine correpondant au path comme fichier xml
        /// </summary>
        /// <param name="sFic">Path du fichier</param>
        /// <returns>true si c'est un fichier xml</returns>

        public bool PathFicIsXml(string sFic)
        {
            XmlTextReader rd = new XmlTextReader(sFic);
            rd.XmlResolver = null;
            try
            {
               // Only the first node is parsed; a parse error here gives false, while other
               // failures such as a missing file are wrapped as "&1009".
               rd.Read();

                // on a un Xml  
                return true;
            }
            catch (System.Xml.XmlException ) 
            {
               return false;
            }  
            catch (Exception er)
            {
                throw new Exception("&1009", er);
            }  
            finally
            {
                if (rd != null)
                    rd.Close();
            }
 
        }

        /// <summary>
        /// Destruction d'un fichier Xml en objet CFichierXml
        /// </summary>
        /// <param name="sNomRef">Path du fichier a destructurer</param>
        /// <param name="nblg">nombre de nuds a prendre en compte</param>
        /// <returns>Hypothèse</returns>
        public CFichierXml[] DecrypteurXml(string sNomRef, int nblg)
        {
            // An empty path or a count below 1 gives null rather than an empty array.
            if (sNomRef == null || sNomRef == "")
                return null;
            if (nblg < 1)
                return null;

            XmlTextReader rd = new XmlTextReader(new StreamReader(sNomRef, Encoding.Default));
            rd.XmlResolver = null;
            // The array holds at most nblg entries; recording one more element throws, and the
            // catch below then returns null. Unused slots stay null.
            CFichierXml[] tElements = new CFichierXml[nblg];
            // n is the current depth (incremented on a start tag, decremented on an end tag, except
            // for skipped and empty elements) and becomes each entry's Index; i counts entries stored.
            int n = 0;
            int i = 0;
            bool boucle=true;
            bool bIgnorer = false;
            string sDernierFerme = "";
            string sNomIgnore = "";

            try
            {
                // operations de decryptage            
                while (rd.Read())
                {
                    switch (rd.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (rd.Name != "")
                            {
                                // While bIgnorer is set, everything is skipped until the end tag named
                                // in sNomIgnore.
                                if (bIgnorer)
                                    break;
                                // A start tag with the same name as the element that just closed
                                // is a repeated sibling; it and its content are skipped, so only
                                // the first of a run is recorded.
                                if (rd.Name == sDernierFerme)
                                {
                                    // An empty repeat (<x/>) has no end tag: nothing to skip.
                                    bIgnorer = !rd.IsEmptyElement;
                                    sNomIgnore = sDernierFerme;
                                    break;
                                }
                                bool bVide = rd.IsEmptyElement;
                                tElements[i] = new CFichierXml();
                                tElements[i].Index = n;
                                tElements[i].NomElem = rd.Name;
                                // on recupere les attributs dans la chaine Attributs (separateur ",")
                                int k = 0;
                                tElements[i].Attributs = "";
                                while (rd.MoveToNextAttribute())
                                {
                                    if (k != 0)
                                        tElements[i].Attributs += ",";
                                    tElements[i].Attributs += rd.Name;
                                    k++;
                                }
                                // The root, at depth 0, is typed "Pz0" and gets an empty
                                // Conteneur, which is non-null and stops the backward walk below.
                                if (n == 0)
                                {  // c'est le premier noeud
                                    // on a un Xml , le 1er element est le container
                                    tElements[i].Type = "Pz" + tElements[i].Index;
                                    tElements[i].Conteneur = "";
                                }
                                // An empty element (<x/>) has no end tag, so it adds no depth.
                                if (!bVide)
                                    n++;
                                i++;
                            }
                            break;
                        case XmlNodeType.Text:
                            if (bIgnorer)
                                break;

                            // Affectation
                            tElements[i - 1].Type = "Cr" + tElements[i - 1].Index;
                            int m, mm;
                            m = 1;
                            mm = 1;
                            // An element that already has its container (the root) needs no walk.
                            boucle = (tElements[i - 1].Conteneur == null);
                            // Walks back from the element holding the text. The nearest earlier
                            // entry one level shallower is its container. Each entry reached this
                            // way gets a Conteneur, and "Ob" if it has no type yet. The walk stops
                            // at a container that already has one. Example: for root(0) > a(1)
                            // with text, i=2: tElements[0].Index 0 equals 1-1, so a.Conteneur is the
                            // root's FileName, and the root's "" ends the loop.
                            while (boucle)
                            {
                                // on est sur la branche XmlTextReader     
                                // tant que l'on a detecte element suivant (element est un container , si 
                                // il est a 0 alors erreur...)    
                                // on regarde l'index precedent
                                if (System.Convert.ToInt32(tElements[i - mm - m].Index) == (System.Convert.ToInt32(tElements[i - mm].Index) -1))
                                {
                                    // on tombe sur un container , 
                                    tElements[i - mm].Conteneur = tElements[i - mm - m].FileName;
                                    // on test si le conteneur a le type renseigné pour le prendre  ou non en tant que element simple
                                    if (tElements[i - mm].Type==null)
                                    {
                                        tElements[i - mm].Type = "Ob" + tElements[i - mm].Index;
                                    }
                                    if ((tElements[i - mm - m].Conteneur) != null)
                                        // on s'arrête là...
                                        boucle = false;  // on quite la boucle     
                                    else
                                    {
                                        // sinon on remonte d'un cran et on reprend
                                        mm++;
                                        m = 1;
                                    } 
                                }
                                else
                                    m++;
                            }
                            break;
                        case XmlNodeType.EndElement://	Type d'un nud d'élément de fin : </item> par exemple.
                            if (rd.Name != "")
                            {
                                // Reaching the end tag of the skipped repeat ends skipping. The
                                // skipped start tags were not counted, so neither are their end tags.
                                if (bIgnorer)
                                    bIgnorer = (sNomIgnore != rd.Name);
                                else
                                    n--;
                                // The name of the last closed element is kept so the next start
                                // tag can be compared with it.
                                sDernierFerme = (rd.Name);
                            }
                            break;

                    }// fin switch  
                }
                rd.Close();
                return tElements;
            }
            catch (Exception e)
            {
                // Any failure, including more elements than nblg, yields null, and the reader is
                // closed first.
                string msg= e.Message;
                rd.Close();
                return null;
            }  
 
        }   
       
        #endregion

        #region Propriétés
        /// <summary>
        /// Index de la balise XML
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; ; }
        }
        /// <summary>
        /// Nom de la balise XML
        /// </summary>
        public string NomElem
        {
            get { return _NomElem; }
            set { _NomElem = value; ; }
        }
        /// <summary>
        /// valeur des attributs d'un element Xml
        /// </summary>
        /// <remarks>
        /// 1 - Valeur Format Virgule
        /// </remarks>
        public string Attributs
        {
            get { return _Attributs; }
            set { _Attributs = value; ; }
        }
        /// <summary>
        /// type de node <br>Xml Container</br>
        /// </summary>
        public string Type
        {
            get { return _Type; }
            set { _Type = value; ; }
        }
        /// <summary>
        /// Container
        /// </summary>
        public string Conteneur
        {
            get { return _Conteneur; }
            set { _Conteneur = value; ; }
        }
        /// <summary>
        /// Description Qualité du Container
        /// </summary>
        public XmlTextReader Reader
        {
            get
            {
                // Every read of this property first reads a node through FicIsXml, and throws
                // "&1002" when the reader is not an XmlTextReader or holds no node.
                if (FicIsXml(_Reader) == false)
                    throw (new NullReferenceException("&1002")); // n'est pas un fichier Xml
                else
                    return _Reader;
            }
        }
         #endregion

        #region Champs privées
        XmlTextReader _Reader;
        int _Index;
        string _NomElem;
        string _Attributs;
        string _Type;
        string _Conteneur;
        #endregion

		//____________________________________________________________________________
    }
}
