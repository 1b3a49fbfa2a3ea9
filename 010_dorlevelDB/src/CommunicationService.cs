/*
 * Connects to the ERP kernel for a chosen company and, on request, saves a product tree read from
 * MyTreeView.xml as a configuration draft: one CONFIGMAS header for the root and one CONFIGTRA row
 * per component. NetsiseBaglan must run first, since it sets the kernel, company and core fields
 * that every other member reads, and BaglantiyiKes releases them at the end. DorlevelKonfigKaydet
 * drives the save: it takes a number from GenerateNewTaslakNo, and for each node InsertTaslak
 * fills the row from checkStok, checkConfigurable, checkRecete and UrunGrubuBul. Each lookup
 * creates its own NetRS record set and releases it in a finally block, and SQL text is built by
 * concatenation with quotes doubled by SqlMetni. Smaller helpers list stock units, write unit
 * factors to olcuBr.xml and keep the login values in registry.data.
 */
using System;
using System.Collections.Generic;
using SharedInterface;
using NetOpenX50;
using System.Windows.Forms;
using DorlevelCOMLibrary50;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Globalization;
using DorlevelBOM;

namespace dorlevelDB
{
    /// <summary>
    /// Dorlevel entegrasyonu için gerekli bağlantıları ve 
    /// servis hizmetlerini barındırır.
    /// </summary>
    public class CommunicationService : MarshalByRefObject, ICommunicationService1
    {
        /// <summary>
        /// Dorlevel çekirdek modüllerini içeren nesne
        /// </summary>
        Kernel kernel;
        /// <summary>
        /// Dorlevel şirket bağlantısını içeren nesne
        /// </summary>
        Sirket sirket;
        /// <summary>
        /// Dorlevel çekirdek modülü
        /// </summary>
        ICore dorlevelCore;
        /// <summary>
        /// Dorlevel bağlantı referansı ilk kurulduğunda false iken 
        /// bağlantı kurulduğunda true olur.
        /// </summary>
        bool bagli = false;
        /// <summary>
        /// SQL cümlesine eklenecek metindeki tek tırnakları çiftler.
        /// </summary>
        private static string SqlMetni(string deger)
        {
            // Doubling each single quote keeps a value inside one SQL string literal, e.g. A'B
            // becomes A''B. A null input stays null, and when it is concatenated into a statement
            // C# turns it into nothing, so the literal becomes ''.
            return deger == null ? null : deger.Replace("'", "''");
        }
        /// <summary>
        /// Releases an ERP object. Only a COM object holds a reference to give back; an ERP
        /// library of managed classes holds none.
        /// </summary>
        private static void ComBirak(object nesne)
        {
            // IsComObject checks for a runtime-callable wrapper, and ReleaseComObject then drops
            // one reference count of it. This is why each NetRS created per call is released once,
            // in its own finally block.
            if (System.Runtime.InteropServices.Marshal.IsComObject(nesne))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(nesne);
        }
        /// <summary>
        /// The login lives in this instance, so its remoting lease never ends while the helper runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Reads the saved tree, asks the user to confirm, then inserts the header and one row per
        /// descendant inside a transaction on Table_Write. nXml carries the last error text, and
        /// the outer catch shows a message only while it is still empty. Errors already reported by
        /// ReceteAl or by the inner catch are therefore not shown twice.
        /// </summary>
        public void DorlevelKonfigKaydet()
        {
            string nXml = "";
            try
            {
                // Table_Write runs the transaction and the inserts, while Table_Read looks up the
                // key of the new header. Both are released in the inner finally.
                NetRS Table_Write = kernel.yeniNetRS(sirket);
                NetRS Table_Read = kernel.yeniNetRS(sirket);
                // Reassigns dorlevelCore from the kernel and company. Both must already have been
                // set by NetsiseBaglan; if they were not, these calls throw into the outer catch.
                dorlevelCore = kernel.yeniDorlevelCore(sirket);//Dorlevel çekirdek modülünü aktif ediyoruz.
                //Dorlevel veri tabanı tutarlılığı için stok kartındaki ayrı ayrı girilen kolonlar ilerleyen versiyonlarda çalışmayabilir. 
                if (dorlevelCore.NetLibWin32().OnayliSurumKontrol(5, 0, 12))
                {
                    // The login name of the current session is written as KAYITYAPANKUL and used
                    // again below to find the header this user has just inserted.
                    string user = dorlevelCore.NetLibSession().DorlevelUserName;
                    // When the XML cannot be read, ReceteAl shows its own message, sets nXml and
                    // returns null. The next access to tree.Nodes then throws, and the outer catch
                    // stays silent because nXml is no longer empty.
                    TreeView tree = ReceteAl(out nXml);


                    // seçilen ağacı alıyoruz.
                    List<TreeNode> _treeNodeList = new List<TreeNode>();
                    // Flattens the tree in depth-first pre-order, so index 0 is the first root and
                    // every parent comes before its children. The component loop below relies on
                    // this by starting at 1.
                    GetNodeRecursive(tree.Nodes, ref _treeNodeList);

                    TreeNode rNode;
                    // Node 0 is the recipe root. Its Tag must hold a DorlevelAraBilesen, whose
                    // StokKodu and StokAdi become YENI_STOK_KODU and YENI_STOK_ADI of the header.
                    rNode = tree.Nodes[0];


                    try
                    {
                        // Nothing is written unless the answer equals DialogResult.Yes. For any
                        // other answer the method only releases the record sets in finally.
                        if (dorlevelCore.NetLibWin32().ShowDorlevelMesaj(rNode.Text + " reçetesini aktarmak istiyor musunuz?", 1) == (int)DialogResult.Yes)
                        {
                            // The transaction is opened before the draft number is taken and is
                            // committed only after every component row is inserted. Any exception
                            // below leads to the rollback in the catch.
                            Table_Write.DorlevelTransaction(TTransactionTipi.tstStart);

                            // The next code is derived from the highest code in CONFIGMAS, e.g.
                            // 000000000000041 becomes 000000000000042. It can be an empty string
                            // when the highest code ends without digits or the lookup fails.
                            string taslakKodu = GenerateNewTaslakNo();

                            // Values follow the column list one to one: DURUMU 'C', BAZ_MAMUL_KODU
                            // 'KONFIG', ACIKLAMA NULL, HAVE_INS_DEL_NODES 'E', I_YEDEK1 999999,
                            // formula total and unit 1, UST_OTOREC 'H' and IS_INSERT_MODE 'E'. The
                            // statement is left open after IS_INSERT_MODE, and its last four
                            // values are appended below.
                            string dbCumle = "" +
                                    " INSERT INTO CONFIGMAS  " +
                                    " (ISLETME_KODU,    SUBE_KODU,  " +
                                    "  TASLAK_KODU,     DURUMU,    " +
                                    "  BAZ_MAMUL_KODU,   YENI_STOK_KODU,    " +
                                    "  YENI_STOK_ADI,  ACIKLAMA,    " +
                                    "  HAVE_INS_DEL_NODES,   I_YEDEK1,    " +
                                    "  KAYITYAPANKUL,    KAYITTARIHI,    " +
                                    "  UST_FORMUL_TOPLAMI,   UST_OLCU_BR,    " +
                                    "  UST_OTOREC,    IS_INSERT_MODE,  " +
                                    " URUN_GRUBU_ID,   URUN_GRUBU,    FOUND_RECETE,   YENI_INSERT_NODE " +
                                    " )  " +
                                    " VALUES ( " +
                                    sirket.IntIsletmeKodu + "," + sirket.IntSubeKodu + ",'" +
                                    taslakKodu.ToString() + "','C','KONFIG','" +
                                    SqlMetni((rNode.Tag as DorlevelAraBilesen).StokKodu) + "','" + SqlMetni((rNode.Tag as DorlevelAraBilesen).StokAdi) + "',NULL,'E',999999,'" +
                                    SqlMetni(user) + "',\'" + sirket.DateToDBStr(DateTime.Now) + ' ' + DateTime.Now.TimeOfDay.ToString().Substring(0, 8) + "'," +
                                    sirket.FloatToDBStr(1) + "," + sirket.FloatToDBStr(1) + ",'H', 'E'," ;

                            // URUN_GRUBU_ID and URUN_GRUBU come from the product group linked to
                            // the root stock code. With no link, or when the lookup fails, both
                            // are written as NULL.
                            int ugId = 0;
                            string urunGrubu = "";
                            if (UrunGrubuBul((rNode.Tag as DorlevelAraBilesen).StokKodu, ref ugId, ref urunGrubu))
                            {
                                dbCumle = dbCumle + ugId.ToString() + ",'" + SqlMetni(urunGrubu) + "',";
                            }
                            else
                                dbCumle = dbCumle + "NULL,NULL,";


                            // FOUND_RECETE of the header is always 'H'. YENI_INSERT_NODE is 'H'
                            // when the root stock code already exists in TBLSTSABIT and 'E' when
                            // it does not.
                            dbCumle = dbCumle + "'H',";
                            if (checkStok((rNode.Tag as DorlevelAraBilesen).StokKodu))
                                dbCumle = dbCumle + "'H'";
                            else
                                dbCumle = dbCumle + "'E'";


                            // Closes the VALUES list. The statement then runs through Table_Write,
                            // inside the transaction opened above.
                            dbCumle = dbCumle + ")";

                            Table_Write.Calistir(dbCumle);

                            double mas_ID = 0;
                            // The new header's key is taken as the largest INCKEYNO of this
                            // user's headers with this draft code after the insert. When no row
                            // comes back, components are written with CONFIGMAS_ID 0.
                            if (Table_Read.Ac("SELECT INCKEYNO FROM TBLCONFIGMAS WHERE INCKEYNO IN (SELECT MAX(INCKEYNO) FROM TBLCONFIGMAS WHERE TASLAK_KODU = '" + SqlMetni(taslakKodu) + "' AND KAYITYAPANKUL = '" + SqlMetni(user) + "')"))
                            {
                                // AsFloat returns the key as a double. It is passed to
                                // InsertTaslak and written with FloatToDBStr as CONFIGMAS_ID of
                                // every component row.
                                mas_ID = Table_Read.FieldByName("INCKEYNO").AsFloat;
                            }
                            else
                            {
                                mas_ID = 0;
                            }

                            // Starts at 1 to skip the root, which is already saved as the header.
                            // Nodes whose Tag has a null StokKodu are skipped. If a Tag is not a
                            // DorlevelAraBilesen, the cast yields null and the access throws,
                            // which rolls the whole draft back.
                            for (int i = 1; i < _treeNodeList.Count; i++)
                            {
                                if ((_treeNodeList[i].Tag as DorlevelAraBilesen).StokKodu != null)
                                {
                                    // InsertTaslak reports failure by returning false with the
                                    // message in nXml. Throwing it here turns one failed row into
                                    // a rollback of the header and all earlier rows, and the catch
                                    // then shows nXml.
                                    if (!InsertTaslak(_treeNodeList[i], mas_ID, out nXml))
                                        throw new Exception(nXml);
                                }
                            }
                            // The commit runs only after every component row has succeeded. The
                            // confirmation names the draft code so the user can find the saved
                            // draft.
                            Table_Write.DorlevelTransaction(TTransactionTipi.tstCommit);
                            dorlevelCore.NetLibWin32().ShowDorlevelMesaj(taslakKodu + " taslak kodu ile " + rNode.Text + " reçetesi kaydedildi.", 2);


                        }
                    }
                    catch (Exception err)
                    {
                        // The message shown is nXml when a step has set it, otherwise the
                        // exception text. In the second case the text is kept in nXml, so the
                        // outer catch does not report it again.
                        Table_Write.DorlevelTransaction(TTransactionTipi.tstRollback);

                        if (nXml != "")
                            dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata! " + Environment.NewLine + nXml, 2);
                        else
                        {
                            dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata! " + Environment.NewLine + err.Message, 2);
                            nXml = err.Message;
                        }
                    }
                    finally
                    {
                        // Table_Write and Table_Read are released whether the draft was saved,
                        // declined or rolled back.
                        if (Table_Write != null)
                        {
                            ComBirak(Table_Write);
                        }
                        if (Table_Read != null)
                        {
                            ComBirak(Table_Read);
                        }
                    }
                }
                else
                {
                    // Reached when the version check fails. In that case no tree is read and
                    // nothing is written.
                    dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Solidworks Dorlevel entegrasyonunu kullanabilmek için 5.0.12 güncellemesini yapınız! ", 2);
                }


            }
            catch (Exception err)
            {
                // Only errors not yet reported are shown. When nXml holds text, an earlier step
                // has already shown its own message.
                if (nXml == "")
                    dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Reçete aktarma işleminde hata oluştu!" + Environment.NewLine + err.Message, 2);

            }

        }


        /// <summary>
        /// Repodan reçeteyi bize xml formatında TreeView without ImageList olarak okur.
        /// </summary>
        /// <param name="err">Okuma sırasında oluşan hata mesajıdır.</param>
        /// <returns></returns>
        private TreeView ReceteAl(out string err)
        {
            // err stays empty on success. On failure it holds the exception message and the method
            // returns null, so callers must check err or the result before using the tree.
            err = "";
            try
            {
                TreeView _TreeView = new TreeView();
                // Ürün ağacını boşaltıyoruz. (Reçete başka reçetelerde kullandığı için boş almak gerekli)
                _TreeView.Nodes.Clear();
                //šReconfigurable reçeteyi yükleyelim
                TreeViewSerialization.TreeViewSerializer tvs = new TreeViewSerialization.TreeViewSerializer();
                // The XML file is looked up in the folder of the executing assembly, not in the
                // current working directory, so the file has to sit beside this DLL.
                string exepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // DeserializeTreeView fills the empty TreeView from the file. Every caller casts
                // the node Tags to DorlevelAraBilesen, so the file must produce Tags of that type.
                tvs.DeserializeTreeView(_TreeView, Path.Combine(exepath, "MyTreeView.xml"));
                return _TreeView;

            }
            catch (Exception ex)
            {
                // The error is shown here and also returned through err, which is how
                // DorlevelKonfigKaydet avoids showing a second message.
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Reçete aktarımında hata oluştu! Ürün ağacı alınamadı." + Environment.NewLine + ex.Message, 2);
                err = ex.Message;
                return null;
            }
             
        }
        /// <summary>
        /// Appends nodes to the shared list in depth-first pre-order: each node, then for each
        /// child the child itself followed by everything below it. For a root R with children A and
        /// X, and B under A, the list becomes R, A, B, X. An exception stops the walk and leaves
        /// the nodes gathered so far in the list.
        /// </summary>
        private void GetNodeRecursive(TreeNodeCollection nodes, ref List<TreeNode> treeNodeList)
        {
            try
            {
                TreeNode TestNode = new TreeNode();

                foreach (TreeNode tn in nodes)
                {
                    treeNodeList.Add(tn);
                    // Direct children are added here, and the recursion is started on each child's
                    // own collection. Each node is therefore added exactly once, at the point
                    // where its parent is visited.
                    if (tn.Nodes.Count > 0)
                    {
                        for (int i = 0; i < tn.Nodes.Count; i++)
                        {
                            TestNode = tn.Nodes[i];
                            treeNodeList.Add(TestNode);
                            if (TestNode.Nodes.Count > 0)
                            {
                                GetNodeRecursive(TestNode.Nodes, ref treeNodeList);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Reçete oluşturma işleminde hata oluştu!" + Environment.NewLine + e.Message, 2);
            }
        }
        /// <summary>
        /// Builds the next draft code by keeping the prefix of the highest TASLAK_KODU and
        /// incrementing its trailing digits at the same width.
        /// </summary>
        private string GenerateNewTaslakNo()
        {
            NetRS Table_Read = kernel.yeniNetRS(sirket);

            string GckNo;
            int a;
            long taslakno;
            try
            {
                // MAX compares the codes as text, so suffixes sort correctly only while all codes
                // share the same prefix and length. On an empty table the CASE yields fifteen
                // zeros, so the first code becomes 000000000000001.
                if (Table_Read.Ac("SELECT (CASE WHEN COUNT(*) > 0  THEN MAX(TASLAK_KODU) ELSE '000000000000000' END) TASLAK_KODU FROM CONFIGMAS"))// içerisinde alfabetik karakter barındırmaması şartıyla
                {
                    GckNo = Table_Read.FieldByName("TASLAK_KODU").AsString;
                    // The scan below moves left while the character is a digit (character codes 48
                    // to 57 are '0' to '9'). a ends on the last non-digit, or at -1 when the whole
                    // code is numeric.
                    a = GckNo.Length - 1;

                    while (a >= 0 && GckNo[a] >= 48 && GckNo[a] <= 57) a--;

                    // For ABC0099, a stops at 2 and sayi is 0099, so the result is ABC plus 100
                    // padded to four digits, ABC0100. For 999 the increment gives 1000, and the
                    // code grows by one character because PadLeft never shortens.
                    string sayi = GckNo.Substring(a + 1, GckNo.Length - a - 1);

                    if (sayi != string.Empty)
                    {
                        taslakno = Convert.ToInt64(sayi);
                        taslakno++;
                        return GckNo.Substring(0, a + 1) + taslakno.ToString().PadLeft(GckNo.Length - a - 1, '0');
                    }
                    // A code with no trailing digits yields an empty string, and so does any
                    // failure below.
                    return string.Empty;
                }
                // Reached only when Ac returns false, that is, when no row came back.
                return "000000000000001";
            }
            catch (System.Exception err)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Taslak numarası oluşturma işleminde hata oluştu!" + Environment.NewLine + err.Message, 2);

                return string.Empty;
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// Looks up the product group linked to a stock code. On a row it sets the id and the group
        /// code and returns true; the LEFT JOIN keeps the link row even when no group row matches.
        /// With no row, or on error, it returns false and leaves both ref values as the caller
        /// passed them.
        /// </summary>
        private bool UrunGrubuBul(string stokKodu,ref int urunGrubuId,ref string urunGrubu)
        {
            NetRS Table_Read = kernel.yeniNetRS(sirket);
            try
            {
                if (Table_Read.Ac("SELECT BAG.URUNGRUBU_ID, UR.GRUP_KODU" +
                                    " FROM TBLCONFIGURUNGRUPMAMULBAGLANTI BAG" +
                                    " LEFT JOIN TBLCONFIGURUNGRUP UR ON (BAG.URUNGRUBU_ID = UR.INCKEYNO)" +
                                    " WHERE BAG.STOKKODU = '" + SqlMetni(stokKodu) + "'"))
                {
                    urunGrubuId = Table_Read.FieldByName("URUNGRUBU_ID").AsInteger;
                    urunGrubu = Table_Read.FieldByName("GRUP_KODU").AsString;
                    return true;
                }
                return false;
            }
            catch (System.Exception err)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata" + Environment.NewLine + err.Message, 2);
                return false;
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// Classifies a stock code from TBLSTSABIT joined with TBLESNSTMAS. MAMULMU 'H' gives HAM,
        /// or OTO when ChildCount is above zero. MAMULMU 'E' gives OTO with OTOREC 'E' and YAR with
        /// OTOREC 'H', and any other combination leaves Tip as passed in. With no row the method
        /// returns false and touches no ref value.
        /// </summary>
        private bool checkStok(string stokKodu, int ChildCount, ref string Tip, ref double Formul_top, ref string OtoRec)
        {
            NetRS Table_Read = kernel.yeniNetRS(sirket);
            try
            {
                if (Table_Read.Ac("SELECT STOK_KODU,ESN.MAMULMU,ESN.OTOREC,ESN.XFORMUL_TOPLAMI " +
                                    "FROM TBLSTSABIT ST LEFT JOIN TBLESNSTMAS ESN ON (ST.STOK_KODU = ESN.STOKKODU) " +
                                    "WHERE STOK_KODU = '" + SqlMetni(stokKodu) + "'"))
                {
                    if (Table_Read.FieldByName("MAMULMU").AsString == "H")
                    {
                        Tip = "HAM";
                        if (ChildCount > 0)
                            Tip = "OTO";
                    }
                    else if (Table_Read.FieldByName("MAMULMU").AsString == "E" && Table_Read.FieldByName("OTOREC").AsString == "E")
                        Tip = "OTO";
                    else if (Table_Read.FieldByName("MAMULMU").AsString == "E" && Table_Read.FieldByName("OTOREC").AsString == "H")
                        Tip = "YAR";

                    // The formula total and OTOREC are taken only for manufactured items. For all
                    // others OtoRec becomes 'H' and Formul_top keeps the caller's value.
                    if (Table_Read.FieldByName("MAMULMU").AsString == "E")
                    {
                        Formul_top = Table_Read.FieldByName("XFORMUL_TOPLAMI").AsFloat;
                        OtoRec = Table_Read.FieldByName("OTOREC").AsString;
                    }
                    else
                        OtoRec = "H";
                    return true;
                }
                return false;
            }
            catch (System.Exception err)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata" + Environment.NewLine + err.Message, 2);
                return false;
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// This is an existence check only: true when TBLSTSABIT has a row with this code, false
        /// when it does not or the query fails. A database error therefore looks the same as a
        /// missing stock.
        /// </summary>
        private bool checkStok(string stokKodu)
        {
            NetRS Table_Read = kernel.yeniNetRS(sirket);
            try
            {
                if (Table_Read.Ac("SELECT STOK_KODU FROM TBLSTSABIT ST WHERE STOK_KODU = '" + SqlMetni(stokKodu) + "'"))
                    return true;
                return false;
            }
            catch (System.Exception err)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata" + Environment.NewLine + err.Message, 2);
                return false;
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// Builds and runs one CONFIGTRA insert for a component node under header masID. The column
        /// list and VALUES list are built in the same order, so every added column needs a value
        /// appended at the matching place. Failure returns false with the exception text in ErrMsg
        /// instead of a message, leaving the rollback to the caller. The node's parent Tag must
        /// also be a DorlevelAraBilesen.
        /// </summary>
        private bool InsertTaslak(TreeNode CurrNode, double masID, out string ErrMsg)
        {
            NetRS tblYaz = kernel.yeniNetRS(sirket);
            string dbCumle;
            string found = "H";
            string Tip = "";
            string OtoRec = "";
            string St_Aciklama = "";
            string dbRecete = "";
            string urunGrubu = "";
            int inckeyNo = 0;
            int urunGrubuId = 0;
            // Formul_top starts at 1. Each checkStok call that finds a manufactured item
            // overwrites it, and the node's own lookup runs after the parent's.
            double Formul_top = 1;


            ErrMsg = "";
            try
            {
                int ALTERNATIFGRUP_ID = 0;
                string ALTERNATIFGRUP_KODU = null;
                // When the stock code belongs to an alternative group, the columns
                // ALTERNATIFGRUP_ID and ALTERNATIFGRUP_KODU are added to both lists below.
                bool isconfigurable = checkConfigurable((CurrNode.Tag as DorlevelAraBilesen).StokKodu, ref ALTERNATIFGRUP_ID, ref ALTERNATIFGRUP_KODU);
                // isrecete is true when the node's stock code is itself the product of some
                // recipe. dbRecete receives the 18 URM_ values of an existing recipe line between
                // this node and its parent, or stays empty when there is none.
                bool isrecete = checkRecete((CurrNode.Tag as DorlevelAraBilesen).StokKodu, (CurrNode.Parent.Tag as DorlevelAraBilesen).StokKodu, ref found, ref inckeyNo, ref dbRecete, ref St_Aciklama);

                dbCumle = " INSERT INTO CONFIGTRA (ISLETME_KODU, SUBE_KODU, CONFIGMAS_ID, MAMUL_KODU, HAM_KODU," +
                                                " OPNO, MIKTAR, TIP, CONFIGURABLE ";
                if (isconfigurable)
                {
                    dbCumle = dbCumle + ", ALTERNATIFGRUP_ID, ALTERNATIFGRUP_KODU ";
                }
                dbCumle = dbCumle + ", YENI_HAM_KODU, YENI_HAM_ADI, " +
                                      " YENI_MIKTAR, YENI_INSERT_NODE, RECETE_ID, UST_RECETE_ID, ACIKLAMA, " +//18
                                      " DEGISEBILIR, HAVE_INS_DEL_NODES, IS_NEW_NODE, " +//21
                                      " ST_ACIKLAMA, KAYITYAPANKUL, KAYITTARIHI, " + //24
                                      " UST_FORMUL_TOPLAMI, UST_OLCU_BR, UST_OTOREC, " +//27
                                      " URM_MIKTARSABITLE, URM_STOK_MALIYET, URM_OPKODU, " +//30
                                      " URM_F_YEDEK1, URM_F_YEDEK2, URM_C_YEDEK2, URM_ONCELIK, URM_PLANLAMA_ORANI, " +//35
                                      " URM_C_YEDEK1, URM_ALTERNATIF_POLITIKASI_DAT, URM_ALTERNATIF_POLITIKASI_ACF, " +//38
                                      " URM_ALTERNATIF_POLITIKASI_USK, URM_ALTERNATIF_POLITIKASI_MRP, URM_GECERLILIK_TARIHI, " +//41
                                      " URM_SETNO, URM_GEC_SON_SETNO, URM_GEC_SON_BILESEN, URM_GEC_SON_DURUM,IS_INSERT_MODE,STOKURM_INCKEYNO,FOUND_RECETE, URUN_GRUBU_ID,URUN_GRUBU)" +//46
                                      " VALUES ( " +
                                      sirket.IntIsletmeKodu + "," + sirket.IntSubeKodu + "," +
                                      sirket.FloatToDBStr(masID) + ",";
                // MAMUL_KODU is the parent's stock code only when the parent exists in TBLSTSABIT
                // and the node has a non-zero UstReceteID; otherwise the placeholder 'KONFIG' is
                // written. GetNodeCount(true) counts every descendant, not just direct children.
                if (checkStok((CurrNode.Parent.Tag as DorlevelAraBilesen).StokKodu, CurrNode.Parent.GetNodeCount(true),
                    ref Tip, ref Formul_top, ref OtoRec) && (CurrNode.Tag as DorlevelAraBilesen).UstReceteID != 0)
                {
                    dbCumle = dbCumle + " '" + SqlMetni((CurrNode.Parent.Tag as DorlevelAraBilesen).StokKodu) + "',"; // MAMÜL Kodu 
                }
                else
                {
                    dbCumle = dbCumle + " 'KONFIG',";
                }
                string link = "";
                bool found_Stok = false;
                // The node's own lookup fills link with HAM, OTO or YAR. It also decides HAM_KODU:
                // the real stock code when the stock is found, 'KONFIG' otherwise.
                if (checkStok((CurrNode.Tag as DorlevelAraBilesen).StokKodu, CurrNode.GetNodeCount(true),
                    ref link, ref Formul_top, ref OtoRec))
                {
                    dbCumle = dbCumle + " '" + SqlMetni((CurrNode.Tag as DorlevelAraBilesen).StokKodu) + "',";
                    found_Stok = true;
                }
                else
                {
                    dbCumle = dbCumle + " 'KONFIG',";
                }
                // Tip on the node is updated in place: OTO and YAR map to M, and HAM maps to H.
                // When the stock is not found, Tip keeps the value from the tree file, and the
                // later branches on M and H use that value.
                if (link == "OTO" || link == "YAR")
                    (CurrNode.Tag as DorlevelAraBilesen).Tip = "M";
                if (link == "HAM")
                    (CurrNode.Tag as DorlevelAraBilesen).Tip = "H";

                dbCumle = dbCumle + " '" + SqlMetni((CurrNode.Tag as DorlevelAraBilesen).opNo) + "'," +
                    dorlevelCore.NetLibDB().DBFloatStr((CurrNode.Tag as DorlevelAraBilesen).Miktar) + ",";

                // TIP column: the classification when the stock exists, otherwise OTO for M nodes
                // and HAM for H nodes.
                if (found_Stok == true)
                {
                    dbCumle = dbCumle + " '" + link + "',";
                }
                else
                {
                    if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "M")
                    {
                        dbCumle = dbCumle + " 'OTO',";
                    }
                    else if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "H")
                    {
                        dbCumle = dbCumle + " 'HAM',";
                    }
                }
                // CONFIGURABLE 'E' is followed by the two alternative-group values, matching the
                // extra columns added to the list above.
                if (isconfigurable)
                {
                    dbCumle = dbCumle + " 'E', " + ALTERNATIFGRUP_ID + ", '" + SqlMetni(ALTERNATIFGRUP_KODU) + "', ";
                }
                else
                {
                    dbCumle = dbCumle + " 'H', ";
                }

                dbCumle = dbCumle + " '" + SqlMetni((CurrNode.Tag as DorlevelAraBilesen).StokKodu) + "', '" +//YENI_HAM_KODU
                                     SqlMetni((CurrNode.Tag as DorlevelAraBilesen).StokAdi) + "', " +//YENI_HAM_ADI
                                     dorlevelCore.NetLibDB().DBFloatStr((CurrNode.Tag as DorlevelAraBilesen).Miktar) + ",";//YENI_MIKTAR
                // YENI_INSERT_NODE: for raw materials it is 'E' only when the stock code is
                // missing from TBLSTSABIT. For other nodes it is 'E' only when the code has no
                // recipe of its own.
                if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "H")
                {
                    if (found_Stok)
                    {
                        dbCumle = dbCumle + "'H',";//YENÝ INSERT NODE
                    }
                    else
                    {
                        dbCumle = dbCumle + " 'E',";//YENÝ INSERT NODE
                    }
                }
                else
                {
                    if (isrecete)
                    {
                        dbCumle = dbCumle + " 'H',";//YENÝ INSERT NODE
                    }
                    else
                        dbCumle = dbCumle + " 'E',";//YENÝ INSERT NODE
                }
                dbCumle = dbCumle + (CurrNode.Tag as DorlevelAraBilesen).ReceteID.ToString() + "," +//receteID
                                     (CurrNode.Tag as DorlevelAraBilesen).UstReceteID.ToString() + ",";//ust_receteID
                // ACIKLAMA is NULL for known stock and the text 'Yeni Alternatif' for codes that
                // were not found.
                if (found_Stok)
                    dbCumle = dbCumle + "NULL,";//Açýklama
                else
                    dbCumle = dbCumle + " 'Yeni Alternatif',";//Açýklama


                dbCumle = dbCumle + " 'E',";//DEGISEBILIR
                // HAVE_INS_DEL_NODES is 'E' for manufactured nodes and 'H' for raw materials.
                if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "M")
                {
                    dbCumle = dbCumle + " 'E',";//HAVE_INS_DEL_NODES
                }
                else if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "H")
                {
                    dbCumle = dbCumle + " 'H',";////HAVE_INS_DEL_NODES HAM ÝSE EKLENMESÝ DELETE EDÝLEMEZ
                }

                dbCumle = dbCumle + " 'E', '" + //IS_NEW_NODE
                                    SqlMetni((CurrNode.Tag as DorlevelAraBilesen).BilesenAciklamasi) + //ST_ACIKLAMA
                                    "', '" + SqlMetni(dorlevelCore.NetLibSession().DorlevelUserName) + "', ";//KAYITYAPANKUL
                // KAYITTARIHI is the date text from DateToDBStr, a space and the first eight
                // characters of the time of day, e.g. 14:05:09.1234567 gives 14:05:09.
                dbCumle = dbCumle + "'" + sirket.DateToDBStr(DateTime.Now) + ' ' + DateTime.Now.TimeOfDay.ToString().Substring(0, 8) + "',";

                // For UST_FORMUL_TOPLAMI, UST_OLCU_BR and UST_OTOREC, raw materials get 0, 0, 'H'.
                // Manufactured nodes get the looked-up formula total, 1 and OTOREC when the stock
                // exists, and 1, 1, 'E' when it does not.
                if (found_Stok == true)
                {
                    if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "M")
                    {
                        dbCumle = dbCumle + sirket.FloatToDBStr(Formul_top) + "," +//UST_FORMUL_TOPLAMI
                                            sirket.FloatToDBStr(1) + //UST_OLCU_BR
                            ", '" + SqlMetni(OtoRec) + "',";//UST_OTOREC
                    }
                    else if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "H")
                    {
                        dbCumle = dbCumle + sirket.FloatToDBStr(0) + "," +//UST_FORMUL_TOPLAMI
                                            sirket.FloatToDBStr(0) + //UST_OLCU_BR
                            ", 'H',";//UST_OTOREC
                    }
                }
                else
                {
                    if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "M")
                    {
                        dbCumle = dbCumle + sirket.FloatToDBStr(1) + "," +//UST_FORMUL_TOPLAMI
                                            sirket.FloatToDBStr(1) + //UST_OLCU_BR
                            ", 'E',";//UST_OTOREC
                    }
                    else if ((CurrNode.Tag as DorlevelAraBilesen).Tip == "H")
                    {
                        dbCumle = dbCumle + sirket.FloatToDBStr(0) + "," + //UST_FORMUL_TOPLAMI
                                            sirket.FloatToDBStr(0) + //UST_OLCU_BR
                            ", 'H',";//UST_OTOREC
                    }
                }
                // Without an existing recipe line, the 18 URM_ columns get fixed defaults; with
                // one, the string built by checkRecete is used. Both end in a comma so the next
                // value can follow.
                if (dbRecete == "")
                {
                    dbCumle = dbCumle + " 'H','S',NULL,0,0,'H',0,0,'H','H','H','H','H',NULL,NULL,NULL,NULL,'E',";
                }
                else
                    dbCumle = dbCumle + "" + dbRecete;

                // IS_INSERT_MODE is 'H' only for a node whose code already has a recipe and which
                // has children in the tree. Every other node gets 'E'.
                if (isrecete)
                {
                    if (CurrNode.Nodes.Count > 0)
                        dbCumle = dbCumle + "'H',";
                    else
                        dbCumle = dbCumle + "'E',";//IS_INSERT_MODE
                }
                else
                {
                    dbCumle = dbCumle + "'E',";//IS_INSERT_MODE
                }
                // STOKURM_INCKEYNO is the key of the matching recipe line or 0. FOUND_RECETE is
                // the 'E' or 'H' flag from checkRecete.
                dbCumle = dbCumle + inckeyNo + ", '" + SqlMetni(found) + "',";//found recete
                if (UrunGrubuBul((CurrNode.Tag as DorlevelAraBilesen).StokKodu, ref urunGrubuId, ref urunGrubu))
                {
                    dbCumle = dbCumle + urunGrubuId + ",'" + SqlMetni(urunGrubu) + "'";
                }
                else
                    dbCumle = dbCumle + "NULL,NULL";


                dbCumle = dbCumle + ")";

                tblYaz.Calistir(dbCumle);
                return true;
            }
            catch (System.Exception err)
            {

                // No message is shown here. The caller turns ErrMsg into an exception so the whole
                // draft is rolled back.
                ErrMsg = err.Message;

                return false;
            }
            finally
            {
                if (tblYaz != null)
                {
                    ComBirak(tblYaz);
                }
            }
        }
        /// <summary>
        /// Finds the alternative group linked to a stock code through TBLCONFIGBAGLANTI. On a row
        /// it sets the group id, read as a float and converted to int, and the group code, then
        /// returns true; with no row it resets both to 0 and null. On an error it shows a message
        /// and returns false without resetting them.
        /// </summary>
        private bool checkConfigurable(string StokKodu, ref int ALTERNATIFGRUP_ID, ref string ALTERNATIFGRUP_KODU)
        {
            NetRS Table_Read = kernel.yeniNetRS(sirket);
            try
            {
                if (Table_Read.Ac("SELECT DISTINCT ALT.INCKEYNO ALTERNATIFGRUP_ID,ALT.GRUP_KODU ALTERNATIFGRUP_KODU " +
                                    "FROM TBLCONFIGBAGLANTI BAG " +
                                    "INNER JOIN TBLCONFIGALTERNATIFGRUP ALT ON (ALT.INCKEYNO = BAG.ALTGRUP_ID) " +
                                    "WHERE STOKKODU = '" + SqlMetni(StokKodu) + "'"))
                {
                    ALTERNATIFGRUP_ID = Convert.ToInt32(Table_Read.FieldByName("ALTERNATIFGRUP_ID").AsFloat);
                    ALTERNATIFGRUP_KODU = Table_Read.FieldByName("ALTERNATIFGRUP_KODU").AsString;
                    return true;
                }
                else
                {
                    ALTERNATIFGRUP_ID = 0;
                    ALTERNATIFGRUP_KODU = null;
                    return false;
                }
            }
            catch (System.Exception err)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata" + Environment.NewLine + err.Message, 2);
                return false;
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// Answers two questions with one record set. First, whether stokKodu is the MAMUL_KODU of
        /// any TBLSTOKURM row, giving found 'E' or 'H', which is also the return value. Second,
        /// whether a line links it as HAM_KODU under parentKodu; if so, the line key goes to
        /// inckeyNo, its ACIKLAMA to st_Aciklama, and 18 comma-terminated values to dbCumle in the
        /// order of InsertTaslak's URM_ columns.
        /// </summary>
        private bool checkRecete(string stokKodu, string parentKodu, ref string found, ref int inckeyNo, ref string dbCumle, ref string st_Aciklama)
        {
            NetRS Table_Read = kernel.yeniNetRS(sirket);

            try
            {
                // The COUNT query yields one row, so found is 'E' when at least one recipe row
                // exists for the code and 'H' otherwise.
                if (Table_Read.Ac(" (SELECT CASE WHEN COUNT(*) > 0 THEN 'E' ELSE 'H' END FOUND_RECETE FROM TBLSTOKURM WHERE MAMUL_KODU = '" + SqlMetni(stokKodu) + "')  "))
                    found = Table_Read.FieldByName("FOUND_RECETE").AsString;
                else
                    found = "H";

                // Table_Read is reused for this second query; found has already been copied out of
                // the first result.
                if (Table_Read.Ac("SELECT INCKEYNO STOKURM_INCKEYNO, TBLSTOKURM.* FROM TBLSTOKURM WHERE HAM_KODU = '" + SqlMetni(stokKodu) + "' AND MAMUL_KODU = '" + SqlMetni(parentKodu) + "'"))
                {
                    inckeyNo = Table_Read.FieldByName("STOKURM_INCKEYNO").AsInteger;
                    // Most values are passed through Trnk on the field text. The exceptions are
                    // F_YEDEK1, F_YEDEK2 and PLANLAMA_ORANI, written as invariant-culture numbers
                    // so the decimal separator is a dot, and ONCELIK, written as an integer.
                    dbCumle = dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("MIKTARSABITLE").AsString) + "," +
                                  dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("STOK_MALIYET").AsString) + ",";
                    if (Table_Read.FieldByName("OPKODU").AsString == null)
                        dbCumle = dbCumle + "NULL,";
                    else
                        dbCumle = dbCumle + dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("OPKODU").AsString) + ",";
                    dbCumle = dbCumle + Table_Read.FieldByName("F_YEDEK1").AsFloat.ToString(CultureInfo.InvariantCulture) + "," +
                                   Table_Read.FieldByName("F_YEDEK2").AsFloat.ToString(CultureInfo.InvariantCulture) + ",";
                    if (Table_Read.FieldByName("C_YEDEK2").AsString == null)
                        dbCumle = dbCumle + "NULL,";
                    else
                        dbCumle = dbCumle + dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("C_YEDEK2").AsString) + ",";
                    dbCumle = dbCumle + Table_Read.FieldByName("ONCELIK").AsInteger + "," +
                                   Table_Read.FieldByName("PLANLAMA_ORANI").AsFloat.ToString(CultureInfo.InvariantCulture) + ",";
                    if (Table_Read.FieldByName("C_YEDEK1").AsString == null)
                        dbCumle = dbCumle + "NULL,";
                    else
                        dbCumle = dbCumle + dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("C_YEDEK1").AsString) + ",";
                    dbCumle = dbCumle + dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("ALTERNATIF_POLITIKASI_DAT").AsString) + "," +
                                        dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("ALTERNATIF_POLITIKASI_ACF").AsString) + "," +
                                        dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("ALTERNATIF_POLITIKASI_USK").AsString) + "," +
                                        dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("ALTERNATIF_POLITIKASI_MRP").AsString) + ",";
                    // A validity date read as 00.00.0000 is written as NULL instead of the text.
                    if (Table_Read.FieldByName("GECERLILIK_TARIHI").AsString == "00.00.0000")
                        dbCumle = dbCumle + "NULL,";
                    else
                        dbCumle = dbCumle + dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("GECERLILIK_TARIHI").AsString) + ",";



                    dbCumle = dbCumle + dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("SETNO").AsString) + "," +
                                        dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("GEC_SON_SETNO").AsString) + "," +
                                        dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("GEC_SON_BILESEN").AsString) + "," +
                                        dorlevelCore.NetLibDB().Trnk(Table_Read.FieldByName("GEC_SON_DURUM").AsString) + ",";

                    st_Aciklama = Table_Read.FieldByName("ACIKLAMA").AsString;

                }
                else
                {
                    // With no matching line, dbCumle and st_Aciklama keep their incoming values.
                    // InsertTaslak passes an empty dbCumle, which makes it use the default URM_
                    // values.
                    inckeyNo = 0;
                }
                if (found == "E")
                    return true;
                else
                    return false;
            }
            catch (System.Exception err)
            {
                // On error found is reset to 'H' and inckeyNo to 0, so the return value is false.
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata" + Environment.NewLine + err.Message, 2);
                inckeyNo = 0;
                found = "H";
                return false;
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// Dorlevel sunucusu ile haberleşmeyi ve şirket bağlantısını gerçekleştirir. 
        /// </summary>
        /// <param name="VTTipi">Bağlantı kurulacak veritabanı tipi</param>
        /// <param name="cmbVtTipi">Bağlantı kurulacak veritabanı tip parametresi</param>
        /// <param name="cmbSirket">Bağlantı kurulacak şirket kodu</param>
        /// <param name="txtKuladi">Giriş yapacak kullanın adı</param>
        /// <param name="txtSifre">Veritabanı şifresi</param>
        /// <param name="cmbSube">Veritabanı şube kodu</param>
        /// <param name="cmbIsletmeIndex"></param>
        /// <param name="cmbVtTipiIndex"></param>
        /// <param name="cmbSirketIndex"></param>
        /// <param name="cmbSubeIndex"></param>
        /// <returns></returns>
        public bool NetsiseBaglan(string VTTipi, TVTTipi cmbVtTipi, string cmbSirket, string txtKuladi, string txtSifre, int cmbSube, string cmbIsletmeIndex, string cmbVtTipiIndex, string cmbSirketIndex, string cmbSubeIndex)
        {
            // Builds kernel and sirket, then the core. These three fields are used by every other
            // public method, so this call must come first. bagli becomes true once they are set;
            // sessionYaz handles its own errors and never stops the login.
            try
            {
                kernel = new Kernel();
                sirket = new Sirket();

                // The caller application object is handed to the kernel before any company is
                // opened.
                kernel.SetCallerApplication(new MyNetInterOp());
                if (VTTipi == "MSSQL")
                {
                    // For MSSQL the database user comes from the kernel's registry settings. The
                    // user TEMELSET, compared in upper case, is passed with an empty password, and
                    // any other user with the registry password.
                    if (kernel.RegistryDBUser.ToUpper() == "TEMELSET")
                        sirket = kernel.yeniSirket(cmbVtTipi, cmbSirket, "TEMELSET", "", txtKuladi, txtSifre, cmbSube);
                    else
                        sirket = kernel.yeniSirket(cmbVtTipi, cmbSirket, kernel.RegistryDBUser, kernel.RegistryDBPassword, txtKuladi, txtSifre, cmbSube);

                }
                else
                {
                    // For other database types the company code is given as both the database user
                    // and the password.
                    sirket = kernel.yeniSirket(cmbVtTipi, cmbSirket, cmbSirket, cmbSirket, txtKuladi, txtSifre, cmbSube);
                }

                dorlevelCore = kernel.yeniDorlevelCore(sirket);

                // The index arguments are what gets saved, together with the user name, not the
                // displayed values.
                sessionYaz(cmbVtTipiIndex, cmbSirketIndex, txtKuladi, cmbIsletmeIndex, cmbSubeIndex);

                bagli = true;
                return true;
            }
            catch (System.Exception err)
            {
                bagli = false;
                // Uses MessageBox rather than the core's message, since the core may not exist
                // when the connection fails.
                MessageBox.Show("Bağlantı Hatası. Bağlantı bilgilerini kontrol ediniz!" + Environment.NewLine + err.Message);
                return false;
            }
        }
        /// <summary>
        /// Overwrites registry.data beside the assembly with five strings in the order vt, sirket,
        /// kul, isletme, sube. BinaryWriter writes each string with a length prefix, so a reader
        /// must call ReadString five times in the same order. A null argument makes Write throw,
        /// and the error is shown in a message box.
        /// </summary>
        private void sessionYaz(string vt, string sirket, string kul, string isletme, string sube)
        {
            string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var path = Path.Combine(appPath, "registry.data");
            FileStream file = null;
            BinaryWriter buff = null;
            try
            {
                file = new FileStream(path, FileMode.Create);
                buff = new BinaryWriter(file);

                buff.Write(vt);
                buff.Write(sirket);
                buff.Write(kul);
                buff.Write(isletme);
                buff.Write(sube);

            }
            catch (System.Exception err)
            {
                MessageBox.Show("Session yazma işlemlerinde hata oluştu" + Environment.NewLine + err.Message);
            }
            finally
            {
                // Closing the writer first flushes its buffer into the stream before the file is
                // closed. Either object is null if its creation failed.
                buff?.Close();
                file?.Close();
            }
        }
        /// <summary>
        /// Dorlevel ile bağlantı kurulmuş ise bağlantıyı kapatır.
        /// </summary>
        public void BaglantiyiKes()
        {
            // sirket and the core are released only after a successful NetsiseBaglan. The kernel's
            // library is freed and the kernel is released in every case.
            if (bagli)
            {
                ComBirak(sirket);
                ComBirak(dorlevelCore);
            }

            kernel.FreeDorlevelLibrary();
            ComBirak(kernel);

        }
        /// <summary>
        /// Stok kartındaki stokları listelemek için kullanılan rehberi fonksiyonudur.
        /// </summary>
        /// <returns></returns>
        public string StokRehberi()
        {
            // Opens the generic lookup on STSABIT with STOK_KODU and STOK_ADI as the two named
            // columns and returns the string GenelRehber gives back. The remaining column slots
            // are passed with empty names.
            return sirket.GenelRehber(@"STSABIT", @"STOK_KODU", @"Stok Kodu", 1, @"STOK_ADI", @"Stok Adı", 1, @"", @"", 1, @"", @"", 1, @"", @"", 1, @"Stok Rehber", @"", 1, @"");
        }
        /// <summary>
        /// Bağlantının kurulu olup olmadığını kontrol etmek için kullanılan fonksiyondur.
        /// </summary>
        /// <returns></returns>
        public bool Bagli()
        {
            return bagli;
        }
        /// <summary>
        /// Stok birimleriyle çarpanları göndermek için fonksiyondur
        /// </summary>
        /// <param name="Stok_Kodu"></param>
        /// <returns></returns>
        public string getOlcuBr(string Stok_Kodu)
        {
            // Returns the three unit codes of a stock card joined with a comma and a space. An
            // empty string means no card was found or the query failed.
            NetRS Table_Read = kernel.yeniNetRS(sirket);
            try
            {
                string br;
                if (Table_Read.Ac("SELECT OLCU_BR1,OLCU_BR2,OLCU_BR3 FROM STSABIT  WHERE STOK_KODU = '" + SqlMetni(Stok_Kodu) + "'"))
                {
                    br = Table_Read.FieldByName("OLCU_BR1").AsString + ", " + Table_Read.FieldByName("OLCU_BR2").AsString + ", " + Table_Read.FieldByName("OLCU_BR3").AsString;
                }
                else
                    br = "";
                return br;
            }
            catch (System.Exception err)
            {
                dorlevelCore.NetLibWin32().ShowDorlevelMesaj("Veritabanı işleminde hata" + Environment.NewLine + err.Message, 2);
                return "";
            }
            finally
            {
                if (Table_Read != null)
                {
                    ComBirak(Table_Read);
                }
            }
        }
        /// <summary>
        /// Seçilen veriyi Xml formatında tarayıcıya göndermek için fonksiyondur
        /// </summary>
        /// <param name="Stok_Kodu"></param>
        public void OlcuBrOranı(string Stok_Kodu)
        {
            // Writes olcuBr.xml beside the assembly with the stock's units and conversion factors,
            // serialized as OlcuBr. The file is overwritten on every call.
            string exepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string fileXml = Path.Combine(exepath, "olcuBr.xml");
            XmlSerializer serializer = new XmlSerializer(typeof(OlcuBr));
            List<object> data = new List<object>();
            OlcuBr ob = new OlcuBr();

            NetRS Table_Read = kernel.yeniNetRS(sirket);
            if (Table_Read.Ac("SELECT STOK_KODU, OLCU_BR1,OLCU_BR2,OLCU_BR3,pay_1,payda_1,pay2,payda2 FROM STSABIT  WHERE STOK_KODU = '" + SqlMetni(Stok_Kodu) + "'"))
            {
                ob.Stok_Kodu = Table_Read.FieldByName("STOK_KODU").AsString;
                ob.OlcuBr1 = Table_Read.FieldByName("OLCU_BR1").AsString;
                ob.OlcuBr2 = Table_Read.FieldByName("OLCU_BR2").AsString;
                ob.OlcuBr3 = Table_Read.FieldByName("OLCU_BR3").AsString;
                ob.pay_1 = Table_Read.FieldByName("pay_1").AsFloat;
                ob.payda_1 = Table_Read.FieldByName("payda_1").AsFloat;
                ob.pay2 = Table_Read.FieldByName("pay2").AsFloat;
                ob.payda2 = Table_Read.FieldByName("payda2").AsFloat;
                using (TextWriter Writer = new StreamWriter(fileXml))
                {
                    serializer.Serialize(Writer, ob);
                }
            }
            else
            {
                // With no stock card the file is still written, holding empty unit codes and all
                // four factors set to 1.
                ob.Stok_Kodu = "";
                ob.OlcuBr1 = "";
                ob.OlcuBr2 = "";
                ob.OlcuBr3 = "";
                ob.pay_1 = 1;
                ob.payda_1 = 1;
                ob.pay2 = 1;
                ob.payda2 = 1;
                using (TextWriter Writer = new StreamWriter(fileXml))
                {
                    serializer.Serialize(Writer, ob);
                }
            }
        }
        /// <summary>
        /// Dorlevel nesnesi ile çalışırken Dorlevel çekirdek modüllerinin doğru
        /// çalışabilmesi için Dorlevel nesnesinin sadece ortak paylaşımlı
        /// assembly lerde çalıştırılabilmesi gerekmektedir.Bunun için
        /// INetInterOp arayüzü kullanılarak aşağıdaki sınıf kullanılmıştır.
        /// </summary>
        public class MyNetInterOp : INetInterOp
        {
            /// <summary>
            /// The kernel receives this object through SetCallerApplication in NetsiseBaglan, and
            /// this method returns a fixed string.
            /// </summary>
            public object GetObject()
            {
                return "PublicKeyToken=94bedcf02af0eb84";
            }
        }
    }
}
