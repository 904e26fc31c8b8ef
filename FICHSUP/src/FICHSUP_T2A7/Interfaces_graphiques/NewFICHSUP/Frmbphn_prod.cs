namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    /// <summary>
    /// Ecran BPHN - Production (le travail est fait par FrmGeneric).
    /// </summary>
    public class Frmbphn_prod : FrmGeneric
    {
        public Frmbphn_prod()
        {
        }
    }
}
