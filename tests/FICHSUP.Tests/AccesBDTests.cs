/*
 * Checks, against a throwaway SQLite base, how AccesBD imports text files described by a
 * schema.ini, detects tables and runs SELECT ... INTO, and how FormatChecker turns an XML format
 * into a field-layout file and schema.ini columns. Every test first calls BaseDeTest.Creer, which
 * builds a fresh working directory with its base and makes it the application's working directory.
 * The AccesBD or FormatChecker created afterwards therefore works on that base. Files the code
 * under test reads are written into the Temp subdirectory before the call.
 */
using System.Data;
using System.IO;
using FICHSUP.Format;
using QUATEVIA.API.PP.UTILS.BD;
using Xunit;

namespace FICHSUP.Tests
{
    public class AccesBDTests
    {
        [Fact]
        public void ImporterFichier_SectionDelimitee_ColonnesNommeesEtTypees()
        {
            string sRep = BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            // The section is named after the data file, and col2 is declared BYTE, so the asserts
            // below expect NB back as an integer.
            File.WriteAllText(Path.Combine(sRep, "Temp", "schema.ini"), "[actes.txt]\r\nColNameHeader=False\r\nFormat=Delimited(;)\r\ncol1=CODE Text Width 10\r\ncol2=NB BYTE\r\n");
            // The second line leaves NB empty, with one extra separator at the end, and must give
            // a null NB rather than a failed import.
            File.WriteAllText(Path.Combine(sRep, "Temp", "actes.txt"), "A1;3\r\nB2;;\r\n");
            AccesBD oAccesBD = new AccesBD();

            Assert.True(oAccesBD.ImporterFichier(sRep + @"\Temp\actes.txt", "ACTES", 1));

            DataTable oDT = oAccesBD.doREQ_SEL_DT("SELECT CODE, NB FROM ACTES ORDER BY CODE", "ACTES");
            Assert.Equal(2, oDT.Rows.Count);
            Assert.Equal("A1", oDT.Rows[0]["CODE"]);
            // SQLite hands integer columns back as Int64, hence 3L rather than 3.
            Assert.Equal(3L, oDT.Rows[0]["NB"]);
            Assert.Equal(System.DBNull.Value, oDT.Rows[1]["NB"]);
        }

        [Fact]
        public void ImporterFichier_LongueurFixe_ChampsCoupesSelonLargeur()
        {
            string sRep = BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            // The section name is upper case while the data file is fixe.txt, so the import must
            // find the section whatever the case.
            File.WriteAllText(Path.Combine(sRep, "Temp", "schema.ini"), "[FIXE.TXT]\r\nColNameHeader=False\r\nFormat=FixedLength\r\nCol1=FINESS Text Width 9\r\nCol2=ANNEE Text Width 4\r\n");
            File.WriteAllText(Path.Combine(sRep, "Temp", "fixe.txt"), "7500000192024\r\n");
            AccesBD oAccesBD = new AccesBD();

            Assert.True(oAccesBD.ImporterFichier(sRep + @"\Temp\fixe.txt", "FIXE", 1));

            Assert.Equal("750000019", BaseDeTest.Scalaire("SELECT FINESS FROM FIXE"));
            Assert.Equal("2024", BaseDeTest.Scalaire("SELECT ANNEE FROM FIXE"));
        }

        [Fact]
        public void ImporterFichier_SansSection_ColonnesF1AFn_EtTableRemplacee()
        {
            // LIBRE already exists with a single column X, and the import must replace it, since
            // the asserts read columns F1 to F3.
            string sRep = BaseDeTest.Creer("CREATE TABLE LIBRE (X TEXT);");
            // No schema.ini covers libre.csv, so columns are named F1 to Fn; the first line has
            // three fields, and the shorter second line leaves F3 null.
            File.WriteAllText(Path.Combine(sRep, "Temp", "libre.csv"), "01;un;x\r\n02;deux\r\n");
            AccesBD oAccesBD = new AccesBD();

            Assert.True(oAccesBD.ImporterFichier(sRep + @"\Temp\libre.csv", "LIBRE", 1));

            Assert.Equal("deux", BaseDeTest.Scalaire("SELECT F2 FROM LIBRE WHERE F1 = '02'"));
            Assert.Equal(System.DBNull.Value, BaseDeTest.Scalaire("SELECT F3 FROM LIBRE WHERE F1 = '02'"));
        }

        [Fact]
        public void ImporterFichier_FichierAbsentOuTypeInconnu_RetourneFaux()
        {
            string sRep = BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            AccesBD oAccesBD = new AccesBD();

            // The file does not exist, so both calls, with argument 1 and with 3, must return
            // false instead of throwing.
            Assert.False(oAccesBD.ImporterFichier(sRep + @"\Temp\absent.txt", "ABSENT", 1));
            Assert.False(oAccesBD.ImporterFichier(sRep + @"\Temp\absent.txt", "ABSENT", 3));
        }

        [Fact]
        public void TableExiste_AvantEtApresCreation()
        {
            BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            AccesBD oAccesBD = new AccesBD();

            // The fresh base holds only VARSTRUCT, so T2A_UF is absent until doREQ_ACT creates it.
            Assert.False(oAccesBD.do_REQ_TableExiste("T2A_UF"));
            Assert.True(oAccesBD.doREQ_ACT("CREATE TABLE T2A_UF (UM TEXT)"));
            Assert.True(oAccesBD.do_REQ_TableExiste("T2A_UF"));
        }

        [Fact]
        public void SelectInto_CopieLaStructureSansLignes()
        {
            BaseDeTest.Creer("CREATE TABLE ENTETE_RUM (FINESS TEXT, ANNEE TEXT); INSERT INTO ENTETE_RUM VALUES ('750000019', '2024');");
            AccesBD oAccesBD = new AccesBD();

            // SQLite has no SELECT ... INTO, so the command must become CREATE TABLE BASE_PMSI AS
            // SELECT; where 1=2 keeps every row out while both columns are still copied.
            Assert.True(oAccesBD.doREQ_ACT("select * into BASE_PMSI from ENTETE_RUM where 1=2 "));

            Assert.Equal(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM BASE_PMSI"));
            Assert.Equal(2, oAccesBD.doREQ_SEL_DT("SELECT * FROM BASE_PMSI", "BASE_PMSI").Columns.Count);
        }

        // Description XML d'un format (table FMT : nom, longueur, type), lue par CreationFmtBdd
        private static string FormatXml(string sRep, string sLongueurNb)
        {
            // Each FMT element gives a field name (MCO), its length and its type; FINESS is Text 9
            // wide, and NB takes the length passed in, so a non-numeric length can be tried.
            string sXml = Path.Combine(sRep, "Temp", "fmt.xml");
            string sChamp = "<FMT><MCO>{0}</MCO><L02_MCO_FILLER2_LONG>{1}</L02_MCO_FILLER2_LONG><L02_MCO_FILLER2>{2}</L02_MCO_FILLER2></FMT>";
            File.WriteAllText(sXml, "<FORMATS>" + string.Format(sChamp, "FINESS", "9", "Text") + string.Format(sChamp, "NB", sLongueurNb, "Integer") + "</FORMATS>");
            return sXml;
        }

        [Fact]
        public void CreationFmtBdd_PuisSchemaIni_ColonnesTypeesSelonLeFormat()
        {
            string sRep = BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            // SchemaIni is pointed at this empty ABC file in Temp as its data file.
            File.WriteAllText(Path.Combine(sRep, "Temp", "ABC"), "");
            string sSchema = Path.Combine(sRep, "Temp", "schema.ini");
            FormatChecker oFmt = new FormatChecker();

            // CreationFmtBdd reads the XML for file ABC and writes ABC_wc.txt in the working
            // directory, which the asserts read back.
            oFmt.CreationFmtBdd(sRep, new[] { "ABC" }, new[] { FormatXml(sRep, "3") }, new[] { "FMT" });
            // Sans clé QUIDEST dans App.config, le schema.ini est écrit au chemin donné
            oFmt.SchemaIni(sSchema, sRep + @"\Temp\ABC", ";", sRep + @"\ABC_wc.txt");

            // Each line is name;offset;length;type: FINESS starts at 0 and is 9 long, so NB starts
            // at 0 + 9 = 9 with length 3.
            Assert.Equal(new[] { "FINESS;0;9;Text", "NB;9;3;Integer" }, File.ReadAllLines(Path.Combine(sRep, "ABC_wc.txt")));
            Assert.Contains("Col1=FINESS Text", File.ReadAllLines(sSchema));
            Assert.Contains("Col2=NB Integer", File.ReadAllLines(sSchema));
        }

        [Fact]
        public void CreationFmtBdd_LongueurNonNumerique_FichierRefaitApresCorrection()
        {
            string sRep = BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            FormatChecker oFmt = new FormatChecker();

            // A length of x cannot be read as a number, so the call must throw.
            Assert.Throws<System.Exception>(() => oFmt.CreationFmtBdd(sRep, new[] { "ABC" }, new[] { FormatXml(sRep, "x") }, new[] { "FMT" }));
            oFmt.CreationFmtBdd(sRep, new[] { "ABC" }, new[] { FormatXml(sRep, "3") }, new[] { "FMT" });

            // Only the two lines from the successful second call may be present, with nothing left
            // over from the failed attempt.
            Assert.Equal(new[] { "FINESS;0;9;Text", "NB;9;3;Integer" }, File.ReadAllLines(Path.Combine(sRep, "ABC_wc.txt")));
        }
    }
}
