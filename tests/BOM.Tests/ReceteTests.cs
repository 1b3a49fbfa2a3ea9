/*
 * Tests two things: building a component recipe from a SolidWorks BOM table, and saving a
 * component tree to a file and reading it back. The first test writes an indented text file and
 * opens it through SldWorks. It inserts a BOM table from the active document and hands that table
 * to ReceteIslemleri.ReceteDoldur. Each indent level is two spaces, and a line holds a code, a
 * quantity and an optional unit weight. The second test builds a TreeView with Ekle, whose nodes
 * carry DorlevelAraBilesen tags, and round-trips it through TreeViewSerializer.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorlevelBOM;
using SolidWorks.Interop.sldworks;
using TreeViewSerialization;
using Xunit;

namespace BOM.Tests
{
    public class ReceteTests
    {
        [Fact]
        public void IndentedBomBecomesNestedRecipe()
        {
            string file = Path.GetTempFileName();
            // The asserts on C1 and C11 show that rows get ReceteIDs in file order: A 1, A1 2, A2
            // 3, B 4, C 5, C1 6, C11 7, D 8.
            File.WriteAllLines(file, new[]
            {
                "KASA.SLDASM",
                "  A 2",
                "    A1 3 0.5",
                "    A2 1 0.25",
                "  B 4 1.5",
                "  C 1",
                "    C1 2",
                "      C11 5 0.1",
                "  D 1 2",
            });
            ModelDoc2 doc = (ModelDoc2)new SldWorks(file).ActiveDoc;
            BomTableAnnotation table = doc.Extension.InsertBomTable2("", 0, 0, 3, "Default", true);

            DorlevelMamul recete = ReceteIslemleri.ReceteDoldur(table, "Default");

            // A row two levels shallower than the one before (C11, then D) closes both levels.
            Assert.Equal(new[] { "A", "B", "C", "D" }, recete.BilesenListesi.Select(b => b.StokKodu));
            // opNo numbers components within their own parent, so it starts again at 0001 under A.
            Assert.Equal(new[] { "0001", "0002", "0003", "0004" }, recete.BilesenListesi.Select(b => b.opNo));
            DorlevelAraBilesen a = (DorlevelAraBilesen)recete.BilesenListesi[0];
            Assert.Equal(new[] { "A1", "A2" }, a.BilesenListesi.Select(b => b.StokKodu));
            Assert.Equal(new[] { "0001", "0002" }, a.BilesenListesi.Select(b => b.opNo));
            // Each child's UstReceteID is the ReceteID of the row it is indented under.
            Assert.All(a.BilesenListesi, b => Assert.Equal(a.ReceteID, b.UstReceteID));
            Assert.Equal(2, a.Miktar);
            // A's unit weight comes from its children: 3 × 0.5 for A1 plus 1 × 0.25 for A2 gives
            // 1.75, compared to six decimals. A's own quantity of 2 does not enter it.
            Assert.Equal(1.75, a.BirimAgirlik, 6);
            DorlevelAraBilesen c1 = (DorlevelAraBilesen)((DorlevelAraBilesen)recete.BilesenListesi[2]).BilesenListesi.Single();
            DorlevelBilesen c11 = c1.BilesenListesi.Single();
            // C is row 5, so C1 is 6 with parent 5, and C11 is 7 with parent 6.
            Assert.Equal(new[] { 6, 5, 7, 6 }, new[] { c1.ReceteID, c1.UstReceteID, c11.ReceteID, c11.UstReceteID });
            Assert.Equal(5, c11.Miktar);
            // A leaf keeps the weight written on its own line, here 0.1.
            Assert.Equal(0.1, c11.BirimAgirlik, 6);
        }

        [Fact]
        public void SavedTreeReadsBackWithoutTheLeftOutComponents()
        {
            TreeView tree = new TreeView();
            TreeNode root = Ekle(tree.Nodes, "POMPA", "M", 1, 0, 0);
            // GOVDE, added under this group next, has NetsiseGonder set to false, so it is
            // expected to be left out of the saved file.
            TreeNode grup = Ekle(root.Nodes, "GOVDE-GRUBU", "H", 1.5, 1, 0);
            ((DorlevelAraBilesen)Ekle(grup.Nodes, "GOVDE", "H", 1, 2, 1).Tag).NetsiseGonder = false;
            ((DorlevelAraBilesen)Ekle(root.Nodes, "MIL", "H", 2, 3, 0).Tag).BilesenAciklamasi = "Paslanmaz";
            string file = Path.GetTempFileName();

            new TreeViewSerializer().SerializeTreeView(tree, file);
            TreeView read = new TreeView();
            new TreeViewSerializer().DeserializeTreeView(read, file);

            // Only the root comes back at the top level. Under GOVDE-GRUBU nothing remains,
            // because GOVDE was marked not to be sent.
            TreeNode readRoot = read.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { "GOVDE-GRUBU", "MIL" }, readRoot.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Empty(readRoot.Nodes[0].Nodes);
            DorlevelAraBilesen grupTag = (DorlevelAraBilesen)readRoot.Nodes[0].Tag;
            // The tag's fields survive the file: quantity 1.5, ReceteID 1, and opNo 0001 because
            // the group was the root's first child.
            Assert.Equal(new object[] { "GOVDE-GRUBU", 1.5, 1, "0001", "H" },
                new object[] { grupTag.StokKodu, grupTag.Miktar, grupTag.ReceteID, grupTag.opNo, grupTag.Tip });
            Assert.Equal("Paslanmaz", ((DorlevelAraBilesen)readRoot.Nodes[1].Tag).BilesenAciklamasi);
        }

        /// <summary>A node as the task pane builds it from the BOM, to be sent.</summary>
        internal static TreeNode Ekle(TreeNodeCollection nodes, string kod, string tip, double miktar, int receteId, int ustReceteId)
        {
            // The code serves as both the node's key and its text.
            TreeNode node = nodes.Add(kod, kod);
            // The node is added before its tag is built, so node.Index is known. opNo is the
            // one-based position among siblings padded to four digits: the first child gets 0001,
            // the fourth 0004.
            node.Tag = new DorlevelAraBilesen
            {
                StokKodu = kod,
                StokAdi = kod,
                Tip = tip,
                NetsiseGonder = true,
                Miktar = miktar,
                ReceteID = receteId,
                UstReceteID = ustReceteId,
                opNo = (node.Index + 1).ToString().PadLeft(4, '0'),
                BilesenAciklamasi = "",
            };
            return node;
        }
    }
}
