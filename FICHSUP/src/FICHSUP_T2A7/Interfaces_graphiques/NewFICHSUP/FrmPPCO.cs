namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    /// <summary>
    /// Ecran PPCO (le travail est fait par FrmGeneric).
    /// </summary>
    public class FrmPPCO : FrmGeneric
    {
        public FrmPPCO()
        {
        }
    }
}
