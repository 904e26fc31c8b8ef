using Quatevia.ePmsiInfo;

namespace FICHSUP.Fichiers
{
    /// <summary>
    /// Class de Fichier de type Zip
    /// </summary>
	public class CFichierZip : CFichier
	{

        public CFichierZip()
            : base()
        {
            // An Archive is created for every instance even though Open, Fermer and Lire do not
            // use it.
            _Archive = new Archive();   
        }

		/// <summary>
		/// Ouvre le fchier zip
		/// </summary>
		public override void Open()    {  }
		/// <summary>
		/// Ferme le fchier zip
		/// </summary>
		public override void Fermer()    {  }
        /// <summary>
        /// Lecture du fichier Zip en object
        /// </summary>
        /// <returns>object</returns>
        public override object Lire() {
            // Callers always receive null from this type and must allow for it.
            return null;  }

         #region Champs

        Archive _Archive;
         #endregion
		//_________________________________________________________


	}//__________________________________________________________
}
