namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    /// <summary>
    /// Couple clé / valeur pour alimenter une liste déroulante
    /// (ValueMember = "Key", DisplayMember = "Value").
    /// </summary>
    public class ListEntry<TKey, TValue>
    {
        #region Propriétés
        public TKey Key { get; private set; }
        public TValue Value { get; private set; }
        #endregion

        #region Constructeur
        public ListEntry(TKey oKey, TValue oValue)
        {
            Key = oKey;
            Value = oValue;
        }
        #endregion
    }
}
