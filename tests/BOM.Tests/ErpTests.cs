/*
 * Tests the recipe save and the unit-ratio export of the helper's CommunicationService against a
 * PostgreSQL database reached through Npgsql. ErpBaglantisi is shared by the tests of ErpTests as
 * a class fixture. It builds the schema, seeds stock cards, one recipe line and the groups,
 * replaces the message box with a recorder that answers with Cevap, and logs the service in; it
 * logs out once after the class. Each ErpTests instance clears CONFIGMAS, CONFIGTRA and the
 * recorded messages and sets the answer to Yes, so every test starts alike. Tests write the tree
 * XML the service reads and check the results through Oku. The assembly attribute turns off
 * parallel runs, which keeps one test's truncates away from another's rows.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorlevelBOM;
using DorlevelCOMLibrary50;
using dorlevelDB;
using NetOpenX50;
using Npgsql;
using TreeViewSerialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BOM.Tests
{
    /// <summary>
    /// The helper's service logged in to the ERP stand-in on the test database, whose tables are
    /// made from 010's schema with a few stock cards. Messages are answered here, not on a screen.
    /// </summary>
    public class ErpBaglantisi : IDisposable
    {
        /// <summary>
        /// Logged in once in the fixture's constructor and logged out in Dispose, so all tests of
        /// the class share one session.
        /// </summary>
        public readonly CommunicationService Servis = new CommunicationService();
        public readonly List<string> Mesajlar = new List<string>();
        /// <summary>
        /// Value that the replaced message box returns; ErpTests sets it to DialogResult.Yes before
        /// each test.
        /// </summary>
        public int Cevap;
        /// <summary>
        /// Folder of the helper assembly: MyTreeView.xml is written here for the service, and
        /// olcuBr.xml is read back from here.
        /// </summary>
        public readonly string Klasor = Path.GetDirectoryName(typeof(CommunicationService).Assembly.Location);
        private readonly string baglanti = ConfigurationManager.ConnectionStrings["ERP"].ConnectionString;

        public ErpBaglantisi()
        {
            // The whole schema script runs as one command. RESTART IDENTITY on the truncate then
            // makes every seeded id start at 1, which the expected rows rely on; the group links
            // below, for example, refer to id 1.
            Calistir(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            Calistir("TRUNCATE TBLSTSABIT, TBLESNSTMAS, TBLSTOKURM, TBLCONFIGURUNGRUP, TBLCONFIGURUNGRUPMAMULBAGLANTI, " +
                "TBLCONFIGALTERNATIFGRUP, TBLCONFIGBAGLANTI RESTART IDENTITY");
            // Each code is bound once as p0 and used for both the code and the name.
            foreach (string kod in new[] { "POMPA", "GOVDE-GRUBU", "GOVDE", "RULMAN" })
                Calistir("INSERT INTO TBLSTSABIT (STOK_KODU, STOK_ADI, OLCU_BR1) VALUES (@p0, @p0, 'ADET')", kod);
            // Positional insert that fills all nine columns, giving CIVATA its three units and
            // ratios, which the unit-file test expects back.
            Calistir("INSERT INTO TBLSTSABIT VALUES ('CIVATA', 'Cıvata', 'ADET', 'KUTU', 'KOLI', 1, 100, 1, 1000)");
            Calistir("INSERT INTO TBLESNSTMAS VALUES ('POMPA', 'E', 'E', 1), ('GOVDE-GRUBU', 'E', 'H', 2), ('GOVDE', 'H', 'H', 0), ('RULMAN', 'H', 'H', 0)");
            // The only recipe line, GOVDE-GRUBU to GOVDE with set 3. As the first row it gets id
            // 1, the pair the save test reads back as STOKURM_INCKEYNO 1 and URM_SETNO 3.
            Calistir("INSERT INTO TBLSTOKURM (MAMUL_KODU, HAM_KODU, MIKTARSABITLE, STOK_MALIYET, PLANLAMA_ORANI, SETNO) " +
                "VALUES ('GOVDE-GRUBU', 'GOVDE', 'H', 'S', 100, 3)");
            // POMPA joins product group 1, POMPALAR, and RULMAN joins alternative group 1,
            // RULMANLAR; both show up in the saved rows.
            Calistir("INSERT INTO TBLCONFIGURUNGRUP (GRUP_KODU) VALUES ('POMPALAR'); INSERT INTO TBLCONFIGURUNGRUPMAMULBAGLANTI VALUES (1, 'POMPA')");
            Calistir("INSERT INTO TBLCONFIGALTERNATIFGRUP (GRUP_KODU) VALUES ('RULMANLAR'); INSERT INTO TBLCONFIGBAGLANTI VALUES (1, 'RULMAN')");
            // Each message is recorded so tests can read it, and the answer comes from Cevap; the
            // type argument is ignored.
            Win32Kutuphanesi.MesajGoster = (mesaj, tip) =>
            {
                Mesajlar.Add(mesaj);
                return Cevap;
            };
            // The database name is taken from the same connection string, and the service logs in
            // as test, the user later found in KAYITYAPANKUL.
            DbConnectionStringBuilder erp = new DbConnectionStringBuilder();
            erp.ConnectionString = baglanti;
            Assert.True(Servis.NetsiseBaglan("MSSQL", TVTTipi.vtMSSQL, (string)erp["Database"], "test", "", 0, "0", "0", "0", "0"));
        }

        /// <summary>
        /// Runs one statement on a fresh connection with no transaction; the values bind by
        /// position as p0, p1 and so on.
        /// </summary>
        public void Calistir(string sql, params object[] degerler)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(baglanti))
            using (NpgsqlCommand komut = new NpgsqlCommand(sql, conn))
            {
                for (int i = 0; i < degerler.Length; i++)
                    komut.Parameters.AddWithValue("p" + i, degerler[i]);
                conn.Open();
                komut.ExecuteNonQuery();
            }
        }

        /// <summary>Each row as its values joined by spaces, NULL as "-".</summary>
        public List<string> Oku(string sql)
        {
            List<string> satirlar = new List<string>();
            using (NpgsqlConnection conn = new NpgsqlConnection(baglanti))
            using (NpgsqlCommand komut = new NpgsqlCommand(sql, conn))
            {
                conn.Open();
                using (NpgsqlDataReader okuyucu = komut.ExecuteReader())
                {
                    // Values are formatted with the invariant culture, so a ratio of 12.5 reads
                    // back as 12.5 whatever the machine's culture.
                    while (okuyucu.Read())
                        satirlar.Add(string.Join(" ", Enumerable.Range(0, okuyucu.FieldCount).Select(i =>
                            okuyucu.IsDBNull(i) ? "-" : Convert.ToString(okuyucu.GetValue(i), CultureInfo.InvariantCulture))));
                }
            }
            return satirlar;
        }

        public void Dispose()
        {
            Servis.BaglantiyiKes();
        }
    }

    public class ErpTests : IClassFixture<ErpBaglantisi>
    {
        private readonly ErpBaglantisi erp;

        /// <summary>
        /// xUnit builds a new instance for each test, so this resets the config tables, the
        /// messages and the answer before each one, while the fixture keeps the login.
        /// </summary>
        public ErpTests(ErpBaglantisi erp)
        {
            this.erp = erp;
            erp.Calistir("TRUNCATE TBLCONFIGMAS, TBLCONFIGTRA RESTART IDENTITY");
            erp.Mesajlar.Clear();
            erp.Cevap = (int)DialogResult.Yes;
        }

        /// <summary>Writes MyTreeView.xml beside the helper as the task pane does before saving.</summary>
        private void AgacYaz()
        {
            TreeView tree = new TreeView();
            // Builds POMPA with GOVDE-GRUBU (holding 2.5 GOVDE), 2 RULMAN and 1.5 of YENI-PARCA, a
            // code that has no stock card.
            TreeNode root = ReceteTests.Ekle(tree.Nodes, "POMPA", "M", 1, 0, 0);
            TreeNode grup = ReceteTests.Ekle(root.Nodes, "GOVDE-GRUBU", "M", 1, 1, 0);
            ReceteTests.Ekle(grup.Nodes, "GOVDE", "H", 2.5, 2, 1);
            ReceteTests.Ekle(root.Nodes, "RULMAN", "H", 2, 3, 0);
            ((DorlevelAraBilesen)ReceteTests.Ekle(root.Nodes, "YENI-PARCA", "H", 1.5, 4, 0).Tag).BilesenAciklamasi = "Paslanmaz";
            new TreeViewSerializer().SerializeTreeView(tree, Path.Combine(erp.Klasor, "MyTreeView.xml"));
        }

        [Fact]
        public void SavedRecipeIsOneConfigmasRowAndAConfigtraRowPerComponent()
        {
            AgacYaz();
            // A fractional planning ratio is written with a point whatever the regional settings.
            erp.Calistir("UPDATE TBLSTOKURM SET PLANLAMA_ORANI = 12.5 WHERE HAM_KODU = 'GOVDE'");

            erp.Servis.DorlevelKonfigKaydet();

            Assert.Equal("000000000000001 taslak kodu ile POMPA reçetesi kaydedildi.", erp.Mesajlar.Last());
            Assert.Equal(new[] { "1 000000000000001 KONFIG POMPA test 1 POMPALAR H" },
                erp.Oku("SELECT INCKEYNO, TASLAK_KODU, BAZ_MAMUL_KODU, YENI_STOK_KODU, KAYITYAPANKUL, URUN_GRUBU_ID, URUN_GRUBU, YENI_INSERT_NODE FROM CONFIGMAS"));
            // The direct components of POMPA are numbered 0001 to 0003 in tree order, while GOVDE
            // under GOVDE-GRUBU starts again at 0001. YENI-PARCA is unknown to the stock table, so
            // it is stored under KONFIG with its own code kept in YENI_HAM_KODU.
            Assert.Equal(new[]
            {
                "1 KONFIG GOVDE-GRUBU 0001 1 YAR H - H - E H 0",
                "1 GOVDE-GRUBU GOVDE 0001 2.5 HAM H - H - H E 12.5",
                "1 KONFIG RULMAN 0002 2 HAM E RULMANLAR H - H E 0",
                "1 KONFIG KONFIG 0003 1.5 HAM H - E Yeni Alternatif H E 0",
            }, erp.Oku("SELECT CONFIGMAS_ID, MAMUL_KODU, HAM_KODU, OPNO, MIKTAR, TIP, CONFIGURABLE, ALTERNATIFGRUP_KODU, " +
                "YENI_INSERT_NODE, ACIKLAMA, FOUND_RECETE, IS_INSERT_MODE, URM_PLANLAMA_ORANI FROM CONFIGTRA ORDER BY INCKEYNO"));
            Assert.Equal(new[] { "YENI-PARCA Paslanmaz" }, erp.Oku("SELECT YENI_HAM_KODU, ST_ACIKLAMA FROM CONFIGTRA WHERE HAM_KODU = 'KONFIG'"));
            Assert.Equal(new[] { "1 3" }, erp.Oku("SELECT STOKURM_INCKEYNO, URM_SETNO FROM CONFIGTRA WHERE HAM_KODU = 'GOVDE'"));
        }

        [Fact]
        public void AnswerOtherThanYesWritesNothing()
        {
            AgacYaz();
            // Any answer other than Yes to the confirmation leaves both tables empty.
            erp.Cevap = (int)DialogResult.No;

            erp.Servis.DorlevelKonfigKaydet();

            Assert.Empty(erp.Oku("SELECT * FROM CONFIGMAS"));
            Assert.Empty(erp.Oku("SELECT * FROM CONFIGTRA"));
        }

        [Theory]
        [InlineData("000000000000041", "000000000000042")]
        [InlineData("TS0099", "TS0100")]
        public void DraftCodeIsTheLargestCodeWithItsTrailingNumberIncreased(string enBuyuk, string yeni)
        {
            // These two rows get ids 1 and 2, so the saved draft is id 3. TS0099 ranks above
            // 000000000000007 and yields TS0100: the trailing digits go up by one and keep their
            // width.
            erp.Calistir("INSERT INTO CONFIGMAS (TASLAK_KODU) VALUES ('000000000000007'), (@p0)", enBuyuk);
            AgacYaz();

            erp.Servis.DorlevelKonfigKaydet();

            Assert.Equal(new[] { yeni }, erp.Oku("SELECT TASLAK_KODU FROM CONFIGMAS WHERE INCKEYNO = 3"));
        }

        [Theory]
        [InlineData("CIVATA", "CIVATA ADET KUTU KOLI 1 100 1 1000")]
        [InlineData("YOK", "    1 1 1 1")]
        public void UnitRatiosOfAStockAreWrittenToTheUnitFile(string kod, string beklenen)
        {
            // The service writes the stock's units and ratios to olcuBr.xml. An unknown code gives
            // four empty unit fields and ratios of 1, so the joined line starts with four spaces.
            erp.Servis.OlcuBrOranı(kod);

            OlcuBr olcu;
            using (Stream s = File.OpenRead(Path.Combine(erp.Klasor, "olcuBr.xml")))
            {
                olcu = (OlcuBr)new XmlSerializer(typeof(OlcuBr)).Deserialize(s);
            }
            Assert.Equal(beklenen, string.Join(" ", olcu.Stok_Kodu, olcu.OlcuBr1, olcu.OlcuBr2, olcu.OlcuBr3, olcu.pay_1, olcu.payda_1, olcu.pay2, olcu.payda2));
        }
    }
}
