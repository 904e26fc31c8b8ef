using System;
using FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP;
using Xunit;

namespace FICHSUP.Tests
{
    public class TableDeChainesTests
    {
        [Fact]
        public void EcransSurTableDeChaines_SArretentAvecLeMessageDeLaTable()
        {
            BaseDeTest.CreerDepuisBaseLivree();

            foreach (Func<object> oEcran in new Func<object>[] { () => new Frmlac(), () => new FrmPPCO(), () => new FrmImport() })
            {
                NotSupportedException ex = Assert.Throws<NotSupportedException>(oEcran);
                Assert.Contains("table de chaînes du programme", ex.Message);
            }
        }
    }
}
