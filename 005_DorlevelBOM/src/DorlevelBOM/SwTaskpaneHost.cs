/*
 * Builds a bill-of-materials tree for the active SolidWorks document inside a task-pane user
 * control, and exchanges it with a separate helper process, dorlevelDB, over .NET Remoting IPC.
 * Fetching a recipe follows one path: the code inserts a temporary BOM table,
 * ReceteIslemleri.ReceteDoldur turns it into a component object graph, the table is deleted, and a
 * TreeView is built whose node Tags hold DorlevelAraBilesen objects. The user can then rename
 * stock codes, switch whole subtrees between sent and not sent, and choose units. Each of these
 * edits rewrites every node that shares the selected stock code. Saving writes the tree to
 * MyTreeView.xml beside the add-in and then asks the helper to store it. Connect must run before
 * any SolidWorks call, because swApp is set nowhere else.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SolidWorksTools;
using SolidWorksTools.File;
using System.Runtime.InteropServices; //ProgId için
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Reflection;
using System.Text;
using TreeViewSerialization;
using SharedInterface;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DorlevelBOM
{
    /// <summary>
    /// The ProgId lets SolidWorks create this control by name when it hosts it in a task pane.
    /// SWTASKPANE_PROGID repeats the same string, and the two must stay identical.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.ProgId("DorlevelBOM.SWTaskPane_SwAddin")]
    public class SwTaskpaneHost : UserControl
    {
        #region Veriler
        public const string SWTASKPANE_PROGID = "DorlevelBOM.SWTaskPane_SwAddin";
        /// <summary>
        /// Null until Connect is called. toolStripReceteGetir_Click and GetLastAddedTableName read
        /// ActiveDoc from it without a null check.
        /// </summary>
        SldWorks swApp;
        int swCookie;
        /// <summary>
        /// Node under the last mouse-down in the tree. It is null when the click hit empty space or
        /// after a recipe reload. The initial detached node has empty text, so the handlers that
        /// test Text.Trim() skip it.
        /// </summary>
        private TreeNode mySelectedNode = new TreeNode();
        /// <summary>
        /// Handle of the helper started by ToolStripBaglan_Click. ProcessKill uses it to stop that
        /// exact process; it is null until the first successful start.
        /// </summary>
        Process exeProcess;
        /// <summary>
        /// Registered with ChannelServices in SwTaskpaneHost_Load and unregistered in the
        /// finalizer, so the remoting proxy in obj has a channel for its calls.
        /// </summary>
        IpcChannel ipcCh = new IpcChannel("myClient");
        /// <summary>
        /// Activator.GetObject only builds a proxy, and nothing contacts the helper until the first
        /// call. Every obj call can therefore throw when dorlevelDB is not running, and callers catch
        /// that.
        /// </summary>
        SharedInterface.ICommunicationService1 obj = (SharedInterface.ICommunicationService1)Activator.GetObject(typeof(SharedInterface.ICommunicationService1), "ipc://localhost:9090/ZenvalinRemoteObj");
        /// <summary>
        /// Unit names and ratios for the stock code of the most recently selected node, replaced on
        /// each OlcuBrDoldur call. It is null when the helper is not connected or olcuBr.xml cannot
        /// be read; DorlevelMikCevir and DorlevelMikStr then fall back to the unconverted amount
        /// and an empty unit name.
        /// </summary>
        OlcuBr Olcu = new OlcuBr();

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private ImageList TreeImageList;
        private ToolStrip toolStripMenu;
        private ToolStripButton btnBaglan;
        private ToolStripButton btnReceteGetir;
        private ToolStripSeparator toolStripSeparator3;
        private ContextMenuStrip contextMenuStripRightClick;
        private ToolStripMenuItem altindakiBilesenleriGondermeToolStripMenuItem;
        private ToolStripMenuItem altindakiBilesenleriGonderToolStripMenuItem;
        private ToolStripButton btnRehberAc;
        private ToolStripButton btnBaglantiyiKes;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnReceteKaydet;
        private ToolStripButton btnPanelMove;
        private Panel pnlMove;
        private TabControl tbcBilgi;
        private TabPage tbBilesenBilgisi;
        private ComboBox cmbSolidOlcuBr;
        private Label lblSw;
        private Label lblDorlevel;
        private ToolStripButton btnBilesenEnableDisable;
        private Label lblBilesenAciklama;
        private TextBox txtBilesenAciklama;
        private ToolStripSeparator toolStripSeparator2;
        private ComboBox cmbDorlevelOlcuBr;
        private TextBox txtDorlevelMik;
        private Label lblNetMik;
        /// <summary>
        /// Every node's Tag is a DorlevelAraBilesen, and handlers cast it without checking. Image
        /// index 0 is an assembly, 1 a part and 2 a component excluded from sending, matching the
        /// order set on TreeImageList.
        /// </summary>
        private TreeView twNodes;
        #endregion
        #region Constructors
        public SwTaskpaneHost()
        {
            InitializeComponent();
        }
        #endregion
        #region Destructors

        #endregion
        #region Protected Methods

        /// <summary>
        /// Only the designer container is released here. The IPC channel and the helper process are
        /// handled in the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Stores the SolidWorks application object and add-in cookie. This must be called before
        /// any toolbar action that reads the active document.
        /// </summary>
        public void Connect(SldWorks pSwApp, int pCookie)
        {
            swApp = pSwApp;
            swCookie = pCookie;
        }

        /// <summary>
        /// Walks the top-level feature list to the first "TableFolder" feature and returns the name
        /// of its last sub-feature. The caller depends on this being the BOM table it has just
        /// inserted. It returns an empty string when no table folder exists or the folder is empty.
        /// </summary>
        private string GetLastAddedTableName()
        {
            // Özellik ağacından tablo adı alma
            string tableName = string.Empty;
            ModelDoc2 modelDoc = (ModelDoc2)swApp.ActiveDoc;
            Feature feature = (Feature)modelDoc.FirstFeature();
            while (feature != null)
            {
                // The break stops at the first table folder, so tables in any later folder are
                // never considered.
                if (feature.GetTypeName() == "TableFolder")
                {
                    Feature subFeature = (Feature)feature.GetFirstSubFeature();
                    while (subFeature != null)
                    {
                        tableName = subFeature.Name;
                        subFeature = (Feature)subFeature.GetNextSubFeature();
                    }
                    break;
                }
                feature = (Feature)feature.GetNextFeature();
            }
            return tableName;
        }
        #endregion
        #region onclick
        /// <summary>
        /// Fetches the recipe: top-level name, temporary BOM table, component graph, deletion of
        /// the table, then rebuilding the tree. Any exception inside the try surfaces as one
        /// exception that carries the error text from getTepeMam.
        /// </summary>
        private void toolStripReceteGetir_Click(System.Object sender, System.EventArgs e)
        {
            string Tepe_mam = "";
            string ConfigName = "";
            string err = "";
            string ParttoInsert = "";
            string bomErr = "";
            ModelDoc2 swModel = null;
            Configuration swConfig = null;

            swModel = (ModelDoc2)swApp.ActiveDoc;
            // The tree is about to be rebuilt, so the old node reference would point at a removed
            // node.
            mySelectedNode = null;
            if (swModel == null)
            {
                System.Exception ex = new System.Exception("Geçerli bir çizim dosyası açın!");
                throw ex;
            }
            // On failure this returns an empty name and puts the message in err, which the catch
            // below appends to its exception text.
            Tepe_mam = getTepeMam(swModel, ref swConfig, ref ConfigName, ref err);

            try
            {
                string SolidPrgDizin = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                // A null result, or a null swConfig, makes the following lines throw inside the
                // try, which ends in the generic tree-building exception.
                BomTableAnnotation TableAnnot = getBomTableAnnotation(swModel, ConfigName, SolidPrgDizin, ref bomErr);
                object[] BomTab = (object[])TableAnnot.BomFeature.GetTableAnnotations();
                TableAnnotation swTableAnnot = (TableAnnotation)BomTab[0];
                // The table is read into the component graph before it is deleted, because the
                // graph is built from its cells.
                DorlevelMamul ComponentsNode = ReceteIslemleri.ReceteDoldur(swTableAnnot, swConfig.Name);

                //** tableAnnotation silme

                swModel.Extension.SelectByID2(GetLastAddedTableName(), "BOMFEATURE", 0, 0, 0, false, 0, null, 0);
                // Deletes the selection made just above by SelectByID2, that is the BOM table
                // named by GetLastAddedTableName. The table exists only to read the assembly
                // structure.
                swModel.EditDelete();

                // TreeView Node Oluşturma
                twNodes.Nodes.Clear();
                // Errors from building the tree land in bomErr and are not rethrown, so a failure
                // here leaves a partly built or empty tree without a message.
                agacOlustur(swModel, Tepe_mam, ComponentsNode, ref bomErr);
                cmbSabitOlcu_SelectedIndexChanged(null, null);
            }
            catch
            {
                throw (new System.Exception("Ağaç oluşturma işleminde hata oluştu! " + Environment.NewLine + err + Environment.NewLine + ParttoInsert));
            }
        }

        /// <summary>
        /// Tepe Malzeme Adını verir
        /// </summary>
        private string getTepeMam(ModelDoc2 swModel, ref Configuration swConfig, ref string ConfigName, ref string err)
        {
            // err is cleared first so a successful call never passes on an older message.
            err = "";
            string Tepe_mam = swModel.GetTitle();

            try
            {
                swConfig = (Configuration)swModel.GetActiveConfiguration();
                if (swConfig != null)
                {
                    ConfigName = swConfig.Name;

                    // A configuration whose ID is not 0 names the top-level item by its
                    // configuration name. Otherwise the window title is used with a trailing
                    // ".SLDASM" removed, for example "Frame.SLDASM" becomes "Frame". A title
                    // shorter than seven characters makes Substring throw, and the catch returns
                    // an empty name.
                    if (swConfig.GetID() != 0)
                    {
                        Tepe_mam = ConfigName;
                    }
                    else
                    {
                        if (Tepe_mam.Substring(Tepe_mam.Length - 7).ToUpper() == ".SLDASM")
                            Tepe_mam = Tepe_mam.Substring(0, Tepe_mam.Length - 7);
                    }
                }
                else
                {
                    // Without an active configuration, "Default" is passed on as the configuration
                    // name for inserting the BOM table.
                    ConfigName = "Default";
                    if (Tepe_mam.Substring(Tepe_mam.Length - 7).ToUpper() == ".SLDASM")
                        Tepe_mam = Tepe_mam.Substring(0, Tepe_mam.Length - 7);
                }
                return Tepe_mam;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// BOM TABLO al
        /// </summary>
        private BomTableAnnotation getBomTableAnnotation(ModelDoc2 swModel, string ConfigName, string SolidPrgDizin, ref string err)
        {
            // Inserts a BOM table from the Turkish template under the host executable's lang
            // folder. If that throws or returns null, it retries with the English template. Both
            // calls use the same position, bottom-left anchor and configuration. If the retry
            // throws, err gets its message and the method returns null.
            BomTableAnnotation TableAnnot;
            try
            {
                TableAnnot = swModel.Extension.InsertBomTable2(SolidPrgDizin + @"\lang\turkish\bom-standard.sldbomtbt", 359.00, 83.00, (int)swBOMConfigurationAnchorType_e.swBOMConfigurationAnchor_BottomLeft, ConfigName, true);
                // A null result is turned into an exception so that the English-template fallback
                // in the catch runs.
                if (TableAnnot == null)
                    throw new Exception("BOM tablosu eklenemedi!");
                return TableAnnot;
            }
            catch
            {
                try
                {
                    TableAnnot = swModel.Extension.InsertBomTable2(SolidPrgDizin + @"\lang\english\bom-standard.sldbomtbt", 359.00, 83.00, (int)swBOMConfigurationAnchorType_e.swBOMConfigurationAnchor_BottomLeft, ConfigName, true);
                    return TableAnnot;
                }
                catch (Exception ex)
                {
                    err = ex.Message;
                    return null;
                }
            }
        }
#region Ağaç oluşturma
        /// <summary>
        /// Ağaçta Tepe Malzeme Node'u Oluşturur
        /// </summary>
        /// <param name="TepeMam"></param>
        /// <param name="swModel"></param>
        /// <param name="Asm"></param>
        private TreeNode tepeMamOlustur(string TepeMam, ModelDoc2 swModel,bool Asm)
        {
            // Creates the single top-level node from the document title. Assemblies become "M"
            // with the assembly icon and ParentNode true; parts become "H" with the part icon.
            // Quantity and count start at 1, both unit indices at 0, and the unit weight comes
            // from the model's mass properties.
            TreeNode rootNode;
            DorlevelAraBilesen nab = new DorlevelAraBilesen();

            // The image list is attached here so that the icon indices used on nodes resolve.
            twNodes.ImageList = TreeImageList;
            if (Asm)
            {
                rootNode = twNodes.Nodes.Add(TepeMam, TepeMam, 0);
                nab.ParentNode = true;
                nab.Tip = "M";
            }
            else
            {
                rootNode = twNodes.Nodes.Add(TepeMam, TepeMam, 1);
                nab.ParentNode = false;
                nab.Tip = "H";
            }
            rootNode.ForeColor = Color.Black;
            nab.Miktar = 1;
            nab.StokKodu = TepeMam;
            nab.StokAdi = TepeMam;
            nab.NetsiseGonder = true;
            nab.OlcuBrSw = 0;
            nab.OlcuBrNet = 0;
            nab.BirimAgirlik = getTepeMamMass(swModel);
            nab.Adet = 1;
            nab.BilesenAciklamasi = "";
            rootNode.Tag = nab;
            return rootNode;
        }
        /// <summary>
        /// Ağaç oluşturma
        /// </summary>
        private void agacOlustur(ModelDoc2 swModel, string TepeMam, DorlevelMamul nm, ref string err)
        {
            
            try
            {
                if (getFileExt(swModel) == ".SLDASM")
                {
                    InternalAddNodes(tepeMamOlustur(TepeMam, swModel, true), nm);
                    twNodes.ExpandAll();
                }
                else
                {
                    tepeMamOlustur(TepeMam, swModel, false);
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
        }
        /// <summary>
        /// Returns the last seven characters of the document path in upper case, for example
        /// ".SLDASM" or ".SLDPRT". A path shorter than seven characters throws, and agacOlustur
        /// catches that.
        /// </summary>
        private string getFileExt(ModelDoc2 swModel)
        {
            return swModel.GetPathName().Substring(swModel.GetPathName().Length - 7).ToUpper();
        }
        /// <summary>
        /// Treey de ihtiyacım olan node prop ları belirleme
        /// </summary>
        /// <param name="RootNode"></param>
        /// <param name="nab"></param>
        private void InternalAddNodes(TreeNode RootNode, DorlevelAraBilesen nab)
        {
            foreach (DorlevelBilesen DorlevelB in nab.BilesenListesi)
            {
                TreeNode rootNode = RootNode.Nodes.Add(DorlevelB.StokKodu, string.Format("{0}", DorlevelB.StokKodu));
                rootNode.ForeColor = Color.Black;
                rootNode.Tag = DorlevelB; // Dorlevel Toplam Miktarı Burdan Alacağız :)
                if (((DorlevelB as DorlevelAraBilesen).BilesenListesi.Count) > 0)
                {
                    InternalAddNodes(rootNode, DorlevelB as DorlevelAraBilesen);
                    rootNode.ImageIndex = 0;
                    rootNode.SelectedImageIndex = 0;
                    (rootNode.Tag as DorlevelAraBilesen).Tip = "M";
                    (rootNode.Tag as DorlevelAraBilesen).NetsiseGonder = true;
                    (rootNode.Tag as DorlevelAraBilesen).ParentNode = true;
                }
                else
                {
                    rootNode.ImageIndex = 1;
                    rootNode.SelectedImageIndex = 1;
                    (rootNode.Tag as DorlevelAraBilesen).Tip = "H";
                    (rootNode.Tag as DorlevelAraBilesen).NetsiseGonder = true;
                    (rootNode.Tag as DorlevelAraBilesen).ParentNode = false;
                }

            }
        }


        #endregion

        /// <summary>
        /// Writes the current tree to MyTreeView.xml in the add-in assembly's folder.
        /// btnReceteKaydet_Click relies on this file being complete before it asks the helper to
        /// save. A serialization failure only shows a message box.
        /// </summary>
        private void xmlTreeOlustur()
        {
            TreeViewSerializer ts = new TreeViewSerializer();
            try
            {
                if (twNodes != null)
                {
                    string assemblyFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    ts.SerializeTreeView(twNodes, Path.Combine(assemblyFolder, "MyTreeView.xml"));
                }
                else
                    MessageBox.Show("Reçete Getir butonuna basınız!");
            }
            catch
            {
                MessageBox.Show("Ağaç oluşturma işleminde hata");
            }
        }

        [DllImport("kernel32.dll")]
        private static extern uint GetSystemWow64Directory(StringBuilder lpBuffer, uint uSize);

        /// <summary>
        /// Treats the machine as 64-bit when the HKLM\SOFTWARE\Wow6432Node key exists.
        /// </summary>
        private bool Is64()
        {
            if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node") != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the ProgramDizini value from the vendor's registry key, using the Wow6432Node
        /// branch on 64-bit machines. If the key is missing, Registry.GetValue returns null; if
        /// only the value is missing, it returns the empty-string default.
        /// </summary>
        private string getNetisProgramDizini()
        {
            string netsProgramdizin;
            if (Is64())
                netsProgramdizin = (string)GetRegistryValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Dorlevel\5.0\Ticari\ProgramDizini", "");
            else
                netsProgramdizin = (string)GetRegistryValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Dorlevel\5.0\Ticari\ProgramDizini", "");
            return netsProgramdizin;
        }
        /// <summary>
        /// Dorlevel Program Uygulamasına Bağlanma
        /// </summary>

        private void ToolStripBaglan_Click(object sender, EventArgs e)
        {
            // Any running helper is stopped first, so only one dorlevelDB serves the fixed IPC
            // endpoint.
            BaglantiyiKes();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = false;
            startInfo.UseShellExecute = false;
            string assemblyFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The helper is expected beside the add-in assembly, the same folder used for
            // MyTreeView.xml and olcuBr.xml.
            startInfo.FileName = Path.Combine(assemblyFolder, "dorlevelDB.exe");
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                // If the start fails, only a message is shown and exeProcess keeps whatever it
                // held before.
                exeProcess = Process.Start(startInfo);
            }
            catch
            {
                MessageBox.Show("exe dosyası açılamadı!");
            }
        }

        /// <summary>
        /// Splits a full registry path at its last backslash into key and value name. For example
        /// "HKEY_LOCAL_MACHINE\SOFTWARE\X\Name" reads value "Name" from key
        /// "HKEY_LOCAL_MACHINE\SOFTWARE\X".
        /// </summary>
        private static object GetRegistryValue(string fullPath, object defaultValue)
        {
            string keyPath = Path.GetDirectoryName(fullPath);
            string valueName = Path.GetFileName(fullPath);
            return Registry.GetValue(keyPath, valueName, defaultValue);
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            string f = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath); ;
            MessageBox.Show(f);
        }

        #region SwTaskPane Event Fonksiyonları

        /// <summary>
        /// Starts in-place editing of the node recorded at mouse-down. The result is checked in
        /// twNodes_AfterLabelEdit.
        /// </summary>
        private void twNodes_DoubleClick(object sender, EventArgs e)
        {
            if (mySelectedNode != null)
            {
                twNodes.SelectedNode = mySelectedNode;
                twNodes.LabelEdit = true;
                if (!mySelectedNode.IsEditing)
                {
                    mySelectedNode.BeginEdit();
                }
            }
        }
        /// <summary>
        /// Records the clicked node, then refreshes the unit combos, the description box and its
        /// enabled state in that order. Filling the SolidWorks unit combo sets its SelectedIndex,
        /// which runs cmbSolidOlcuBr_SelectedIndexChanged and recomputes quantities for that stock
        /// code.
        /// </summary>
        private void twNodes_MouseDown(object sender, MouseEventArgs e)
        {
            mySelectedNode = twNodes.GetNodeAt(e.X, e.Y);
            OlcuBrDoldur();
            BilesenAciklamaDoldur();
            checkRootNode();
        }
        /// <summary>
        /// A null Label means the edit ended without a change. An empty label is rejected and
        /// editing restarts. Otherwise every node whose code equals the selected node's text is
        /// renamed. The node's text still holds the old value while this event runs, so it serves
        /// as the match key.
        /// </summary>
        private void twNodes_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                if (e.Label.Length == 0)
                {
                    e.CancelEdit = true;
                    MessageBox.Show("Stok kodu boş bırakılamaz!");
                    e.Node.BeginEdit();
                }
                else
                {
                    // If the old text were empty, stokKoduDegistir would match and rename every
                    // node in the tree.
                    stokKoduDegistir(twNodes.Nodes, e.Label, mySelectedNode.Text);
                }
            }

        }
        #region Disable Enable
        /// <summary>
        /// Walks from the node up to the root and marks each ancestor (not the node itself) as a
        /// sent assembly: Tip "M", assembly icon, black text and NetsiseGonder true.
        /// </summary>
        private void EnableParentNodes(TreeNode selectedNode)
        {
            while (selectedNode.Parent != null)
            {
                selectedNode = selectedNode.Parent;
                (selectedNode.Tag as DorlevelAraBilesen).Tip = "M";
                selectedNode.ImageIndex = 0;
                selectedNode.SelectedImageIndex = 0;
                selectedNode.ForeColor = Color.Black;
                (selectedNode.Tag as DorlevelAraBilesen).NetsiseGonder = true;
            }
        }
        /// <summary>
        /// Marks one node as sent with the given Tip. "M" shows the assembly icon and any other
        /// value the part icon.
        /// </summary>
        private void EnableComponent(TreeNode Component, string Mam)
        {
            if (Mam == "M")
            {
                Component.ImageIndex = 0;
                Component.SelectedImageIndex = 0;
            }
            else
            {
                Component.ImageIndex = 1;
                Component.SelectedImageIndex = 1;
            }
            (Component.Tag as DorlevelAraBilesen).Tip = Mam;
            Component.ForeColor = Color.Black;
            (Component.Tag as DorlevelAraBilesen).NetsiseGonder = true;
        }
        /// <summary>
        /// Marks one node as not sent: grey text and the grey icon. Tip is left as it was, so
        /// BilesenEnable tells such nodes apart by colour.
        /// </summary>
        private void DisableComponent(TreeNode Component)
        {
            (Component.Tag as DorlevelAraBilesen).NetsiseGonder = false;
            Component.ForeColor = Color.Gray;
            Component.ImageIndex = 2;
            Component.SelectedImageIndex = 2;
        }
        /// <summary>
        /// Turns the selected node into a sent leaf ("H"), re-enables all its ancestors, then
        /// disables every node in the given collection and all their descendants. The selected-node
        /// steps repeat at each recursion level with the same result. Because the node ends up as
        /// "H", BilesenEnable returns false next time and the toggle switches to enabling.
        /// </summary>
        private void DisableSubBilesen(TreeNodeCollection nodes)
        {
            EnableComponent(twNodes.SelectedNode, "H");
            EnableParentNodes(twNodes.SelectedNode);
            var child = new TreeNode();
            foreach (TreeNode node in nodes)
            {
                DisableComponent(node);
                if (node.Nodes.Count > 0)
                {
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        child = node.Nodes[i];
                        DisableComponent(child);
                        if (child.Nodes.Count > 0)
                        {
                            DisableSubBilesen(child.Nodes);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Inverse of DisableSubBilesen. The selected node becomes a sent "M", ancestors are
        /// re-enabled, and every descendant is sent again: nodes with children as "M" and leaves as
        /// "H".
        /// </summary>
        private void EnableSubBilesen(TreeNodeCollection nodes)
        {
            EnableComponent(twNodes.SelectedNode, "M");
            EnableParentNodes(twNodes.SelectedNode);
            var child = new TreeNode();
            foreach (TreeNode node in nodes)
            {
                EnableComponent(node, "H");
                if (node.Nodes.Count > 0)
                {
                    EnableComponent(node, "M");
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        child = node.Nodes[i];
                        EnableComponent(child, "H");
                        if (child.Nodes.Count > 0)
                        {
                            EnableComponent(child, "M");
                            EnableSubBilesen(child.Nodes);
                        }
                    }
                }

            }
        }
        #endregion
        /// <summary>
        /// On right-click, selects the node under the cursor and enables exactly one of the two
        /// menu items, chosen by BilesenEnable. The menu is shown only for nodes flagged as
        /// ParentNode.
        /// </summary>
        private void twNodes_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                twNodes.SelectedNode = twNodes.GetNodeAt(e.X, e.Y);
                if (twNodes.SelectedNode != null)
                {
                    if (BilesenEnable())
                    {
                        altindakiBilesenleriGondermeToolStripMenuItem.Enabled = true;
                        altindakiBilesenleriGonderToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        altindakiBilesenleriGondermeToolStripMenuItem.Enabled = false;
                        altindakiBilesenleriGonderToolStripMenuItem.Enabled = true;
                    }
                    if (twNodes.SelectedNode != null && (twNodes.SelectedNode.Tag as DorlevelAraBilesen).ParentNode)
                    {
                        contextMenuStripRightClick.Show(twNodes, e.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Excludes everything below the selected parent node from sending.
        /// </summary>
        private void altindakiBilesenleriGondermeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (twNodes.SelectedNode != null)
                if ((twNodes.SelectedNode.Tag as DorlevelAraBilesen).ParentNode)
                {
                    DisableSubBilesen(twNodes.SelectedNode.Nodes);
                }
        }

        /// <summary>
        /// Includes everything below the selected parent node in sending again.
        /// </summary>
        private void altindakiBilesenleriGonderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (twNodes.SelectedNode != null)
                if ((twNodes.SelectedNode.Tag as DorlevelAraBilesen).ParentNode)
                {
                    EnableSubBilesen(twNodes.SelectedNode.Nodes);
                }
        }

        #region butonlar

        /// <summary>
        /// While the helper is connected, asks it for a stock code through StokRehberi and renames
        /// every node that shares the selected node's code. A null reply leaves the tree unchanged.
        /// When the helper is not connected or a remote call throws, the helper is started instead.
        /// </summary>
        private void btnRehberAc_Click(object sender, EventArgs e)
        {
            try
            {
                if (obj.Bagli())
                {
                    if (mySelectedNode != null)
                        if (mySelectedNode.Text.Trim() != "")
                        {
                            var copySelectedNode = mySelectedNode.Text;
                            twNodes.SelectedNode = mySelectedNode;
                            twNodes.LabelEdit = true;
                            if (!mySelectedNode.IsEditing)
                            {
                                string stdkodu = obj.StokRehberi();
                                if (stdkodu != null)
                                {
                                    stokKoduDegistir(twNodes.Nodes, stdkodu, mySelectedNode.Text);
                                }
                            }
                        }
                }
                else
                    ToolStripBaglan_Click(null, null);
            }
            catch
            {
                ToolStripBaglan_Click(null, null);
            }
        }

        /// <summary>
        /// Registers the IPC channel before any remoting call can be made. The information row
        /// (index 1) is then collapsed to height 2, so the panel starts hidden even though the
        /// designer gives it 140.
        /// </summary>
        private void SwTaskpaneHost_Load(object sender, EventArgs e)
        {
            ChannelServices.RegisterChannel(ipcCh, false);

            foreach (RowStyle style in tableLayoutPanel1.RowStyles)
            {
                if (tableLayoutPanel1.RowStyles.IndexOf(style) == 1)
                    style.Height = 2;
            }

        }
        private void SwTaskpaneHost_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs on the finalizer thread when the control is collected, or when the process ends;
        /// then the channel may have been finalized already and is left alone.
        /// </summary>
        ~SwTaskpaneHost()
        {
            if (!Environment.HasShutdownStarted)
                ChannelServices.UnregisterChannel(ipcCh);
            // Runs on the finalizer thread and stops every dorlevelDB process, even when shutdown
            // has already begun.
            ProcessKill();
        }
        /// <summary>
        /// System.Diagnostics.Process.GetProcessesByName("dorlevelDB") ile kapatma
        /// </summary>
        private void ProcessKill()
        {
            // Kills every process named dorlevelDB on the machine, not only the one started here,
            // and waits for each to exit.
            Process[] processes = Process.GetProcessesByName("dorlevelDB");
            for (int i = 0; i < processes.Length; i++)
            {
                Process processesDel = processes[i];
                processesDel.Kill();
                processesDel.WaitForExit();
            }
            // Under Mono a program that the runtime runs bears the runtime's name, so the helper
            // started here is also stopped through its own handle.
            if (exeProcess != null && !exeProcess.HasExited)
                exeProcess.Kill();
        }
        private void BaglantiyiKes_Click(object sender, EventArgs e)
        {
            BaglantiyiKes();
        }
        /// <summary>
        /// Asks the helper to disconnect when it answers, then kills the helper processes. Every
        /// path, including a failed remote call, ends in ProcessKill.
        /// </summary>
        private void BaglantiyiKes()
        {

            try
            {
                if (obj.Bagli())
                {
                    obj.BaglantiyiKes();
                    ProcessKill();
                }
                else
                    ProcessKill();
            }
            catch
            {
                ProcessKill();
            }
        }
        /// <summary>
        /// Does nothing when Bagli returns false. If a remote call throws, the helper is restarted,
        /// which first kills any running instance.
        /// </summary>
        private void btnReceteKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                if (obj.Bagli())
                {
                    // The tree is written to MyTreeView.xml beside the add-in before
                    // DorlevelKonfigKaydet is called, so that call runs after the file holds the
                    // current edits.
                    xmlTreeOlustur();
                    obj.DorlevelKonfigKaydet();
                }
            }
            catch
            {
                ToolStripBaglan_Click(null, null);
            }
        }
        #region Ağırlık Parça Miktarı
        /// <summary>
        /// Element 5 of the GetMassProperties array is the mass. OlcuBrDoldur uses it as kilograms
        /// and multiplies by 1000 for grams.
        /// </summary>
        private double getTepeMamMass(ModelDoc2 swModelDoc2)
        {
            double mass = (swModelDoc2.GetMassProperties() as double[])[5];
            return mass;
        }
        #endregion

        /// <summary>
        /// Toggles the information row between 140 (open) and 2 (collapsed). panelAcik reads the
        /// same height to decide whether the ERP unit combo is refreshed.
        /// </summary>
        private void btnPanelMove_Click(object sender, EventArgs e)
        {
            foreach (RowStyle style in tableLayoutPanel1.RowStyles)
            {
                if (tableLayoutPanel1.RowStyles.IndexOf(style) == 1)
                {
                    if (style.Height == 140)
                        style.Height = 2;
                    else
                        style.Height = 140;
                }
            }
        }
        /// <summary>
        /// Open means row 1 has height exactly 140. It also returns true when the layout has no row
        /// 1.
        /// </summary>
        private bool panelAcik()
        {
            foreach (RowStyle style in tableLayoutPanel1.RowStyles)
            {
                if (tableLayoutPanel1.RowStyles.IndexOf(style) == 1)
                {
                    if (style.Height == 140)
                        return true;
                    else
                        return false;
                }
            }
            return true;
        }

        private void pnlMove_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Fills the SolidWorks unit combo with count, grams and kilograms for the selected node.
        /// For example, Adet 4 and BirimAgirlik 0.25 give "Miktar ( 4 )", "Gram ( 1000 )" and
        /// "Kilogram ( 1 )". It then loads the ERP units for the node's stock code and restores the
        /// node's stored unit choices.
        /// </summary>
        private void OlcuBrDoldur()
        {
            if (mySelectedNode != null)
                if (mySelectedNode.Text.Trim() != "")
                {
                    var bilesen = mySelectedNode.Tag as DorlevelAraBilesen;

                    cmbSolidOlcuBr.Items.Clear();
                    cmbSolidOlcuBr.Items.Add("Miktar ( " + bilesen.Adet + " )");
                    cmbSolidOlcuBr.Items.Add("Gram ( " + olcuBrStrAyarla(bilesen.BirimAgirlik * bilesen.Adet * 1000) + " )");
                    cmbSolidOlcuBr.Items.Add("Kilogram ( " + olcuBrStrAyarla(bilesen.BirimAgirlik * bilesen.Adet) + " )");
                    Olcu = getDorlevelOlcuBrCs(bilesen.StokKodu);
                    // Assigning the stored index on the refilled combo raises
                    // cmbSolidOlcuBr_SelectedIndexChanged, which recomputes Miktar for every node
                    // with this stock code.
                    cmbSolidOlcuBr.SelectedIndex = bilesen.OlcuBrSw;
                    // The ERP combo is filled only while the info panel is open at height 140.
                    // Otherwise it keeps its previous contents.
                    if (panelAcik())
                    {
                        cmbDorlevelOlcuBr.Items.Clear();
                        if (Olcu != null)
                        {
                            if (Olcu.OlcuBr1 != null)
                                cmbDorlevelOlcuBr.Items.Add(Olcu.OlcuBr1);
                            else
                                cmbDorlevelOlcuBr.Items.Add("-");
                            if (Olcu.OlcuBr2 != null)
                                cmbDorlevelOlcuBr.Items.Add(Olcu.OlcuBr2);
                            else
                                cmbDorlevelOlcuBr.Items.Add("-");
                            if (Olcu.OlcuBr3 != null)
                                cmbDorlevelOlcuBr.Items.Add(Olcu.OlcuBr3);
                            else
                                cmbDorlevelOlcuBr.Items.Add("-");
                            // Missing unit names are shown as "-", so the combo always has three
                            // entries and stored indices 0 to 2 stay valid. Setting the index
                            // raises cmbDorlevelOlcuBr_SelectedIndexChanged.
                            cmbDorlevelOlcuBr.SelectedIndex = bilesen.OlcuBrNet;
                        }
                    }
                }
        }

        /// <summary>
        /// Rewrites a double whose ToString uses exponent notation as plain digits in the current
        /// culture's decimal format. For example, "1.5E-05" splits into "1", "5" and exponent -5;
        /// that becomes "0." plus four zeros plus "15", giving "0.000015". "1.5E+20" becomes "15"
        /// followed by 19 zeros.
        /// </summary>
        private static string ToLongString(double input)
        {
            string str = input.ToString().ToUpper();

            // if string representation was collapsed from scientific notation, just return it:
            if (!str.Contains("E")) return str;

            bool negativeNumber = false;

            if (str[0] == '-')
            {
                str = str.Remove(0, 1);
                negativeNumber = true;
            }

            string sep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            char decSeparator = sep.ToCharArray()[0];

            string[] exponentParts = str.Split('E');
            string[] decimalParts = exponentParts[0].Split(decSeparator);

            // fix missing decimal point:
            if (decimalParts.Length == 1) decimalParts = new string[] { exponentParts[0], "0" };

            int exponentValue = int.Parse(exponentParts[1]);

            string newNumber = decimalParts[0] + decimalParts[1];

            string result;

            if (exponentValue > 0)
            {
                result =
                    newNumber +
                    GetZeros(exponentValue - decimalParts[1].Length);
            }
            else // negative exponent
            {
                result =
                    "0" +
                    decSeparator +
                    GetZeros(exponentValue + decimalParts[0].Length) +
                    newNumber;
                result = result.TrimEnd('0');
            }

            if (negativeNumber)
                result = "-" + result;

            return result;
        }
        /// <summary>
        /// A negative count is used as its absolute value, and a count of 0 yields an empty string.
        /// </summary>
        private static string GetZeros(int zeroCount)
        {
            if (zeroCount < 0)
                zeroCount = Math.Abs(zeroCount);

            var sb = new StringBuilder();

            for (int i = 0; i < zeroCount; i++) sb.Append("0");

            return sb.ToString();
        }
        /// <summary>
        /// Truncates, without rounding, to at most five digits after a comma. For example
        /// "0,1234567" becomes "0,12345" and "2,5" stays "2,5". A string with no comma, such as one
        /// formatted with a period separator, is returned whole through the second catch.
        /// </summary>
        private string olcuBrStrAyarla(double value)
        {
            var strkg = ToLongString(value);
            string kgMiktar = "";
            var strArray = strkg.Split(',');
            try
            {
                kgMiktar = strArray[0] + "," + (strArray[1]).Substring(0, 5);
            }
            catch
            {
                try
                {
                    kgMiktar = strArray[0] + "," + (strArray[1]).Substring(0, strArray[1].Length);
                }
                catch
                {
                    kgMiktar = strArray[0];
                }
            }
            return kgMiktar;
        }
        /// <summary>
        /// Applies the chosen SolidWorks unit to every node with the selected stock code, then
        /// re-applies that node's ERP unit. The order matters: the first pass sets SwMiktar, and
        /// the second derives Miktar from it. The text box shows the result with the first ERP unit
        /// name, or with no name when Olcu is null.
        /// </summary>
        private void cmbSolidOlcuBr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mySelectedNode != null)
            {
                var component = mySelectedNode.Tag as DorlevelAraBilesen;
                olcuBrDegistir(twNodes.Nodes, cmbSolidOlcuBr.SelectedIndex, component.StokKodu, true);
                olcuBrDegistir(twNodes.Nodes, component.OlcuBrNet, component.StokKodu, false);
                txtDorlevelMik.Text = olcuBrStrAyarla(component.Miktar) + " " + DorlevelMikStr(0);
            }
        }
        /// <summary>
        /// Returns the helper's unit text for a stock code, or an empty string when the helper is
        /// not connected or the call throws.
        /// </summary>
        private string getDorlevelOlcuBr(string stok_Kodu)
        {
            try
            {
                if (obj.Bagli())
                {
                    return obj.getOlcuBr(stok_Kodu); ;
                }
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Asks the helper for the stock code's unit ratios, then reads them from olcuBr.xml in the
        /// add-in folder right after the remote call returns. Any failure, including a missing
        /// file, yields null.
        /// </summary>
        private OlcuBr getDorlevelOlcuBrCs(string stok_Kodu)
        {
            try
            {
                if (obj.Bagli())
                {
                    obj.OlcuBrOranı(stok_Kodu);
                    XmlSerializer deserializer = new XmlSerializer(typeof(OlcuBr));
                    string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string assemblyFolder = Path.Combine(path, "olcuBr.xml");

                    using (Stream s = new FileStream(assemblyFolder, FileMode.Open))
                    {
                        return (OlcuBr)deserializer.Deserialize(s);
                    }
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }

        }

        private void cmbSabitOlcu_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Index 0 keeps the SolidWorks amount. Index 1 multiplies by payda_1/pay_1 and index 2 by
        /// payda2/pay2. For example, 2 with payda_1 10 and pay_1 2 gives 10.
        /// </summary>
        private double DorlevelMikCevir(double swMik, int olcuBr)
        {
            if (Olcu != null)
            {
                switch (olcuBr)
                {
                    case 0:
                        return swMik;
                    case 1:
                        return swMik * (Olcu.payda_1 / Olcu.pay_1);
                    case 2:
                        return swMik * (Olcu.payda2 / Olcu.pay2);
                    default:
                        return swMik;
                }
            }
            else
            {
                return swMik;
            }
        }
        /// <summary>
        /// Maps unit index 0, 1 or 2 to the first, second or third ERP unit name. Any other index,
        /// or a null Olcu, gives an empty string.
        /// </summary>
        private string DorlevelMikStr(int olcuBr)
        {
            if (Olcu != null)
            {
                switch (olcuBr)
                {
                    case 0:
                        return Olcu.OlcuBr1;
                    case 1:
                        return Olcu.OlcuBr2;
                    case 2:
                        return Olcu.OlcuBr3;
                    default:
                        return "";
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Walks the whole tree and updates every node whose StokKodu matches, or every node when
        /// the code is empty. With swOlcusu true, it sets the SolidWorks unit and recomputes both
        /// Miktar and SwMiktar from the count or weight. With it false, it sets the ERP unit and
        /// converts SwMiktar through the current Olcu. For example, Adet 4, BirimAgirlik 0.25 and
        /// unit 1 give 1000 grams. An index outside 0 to 2, such as -1, changes nothing.
        /// </summary>
        private void olcuBrDegistir(TreeNodeCollection nodesCollection, int olcuBr, string Stok_kodu, bool swOlcusu)
        {
            for (int i = 0; i < nodesCollection.Count; i++)
            {
                var node = nodesCollection[i];
                var o = node.Tag as DorlevelAraBilesen;
                try
                {
                    if (node.Tag != null)
                    {
                        if ((o.StokKodu == Stok_kodu) || Stok_kodu == "")
                        {
                            switch (olcuBr)
                            {
                                case 0:
                                    if (swOlcusu)
                                    {
                                        o.OlcuBrSw = 0;  //Adet
                                        o.Miktar = o.Adet;
                                        o.SwMiktar = o.Miktar;
                                    }
                                    else
                                    {
                                        o.OlcuBrNet = 0;
                                        cmbSolidOlcuBr.Tag = o.Adet;
                                        o.Miktar = DorlevelMikCevir(o.SwMiktar, olcuBr);
                                    }
                                    break;

                                case 1:
                                    if (swOlcusu)
                                    {
                                        o.OlcuBrSw = 1; //Gram
                                        o.Miktar = o.BirimAgirlik * o.Adet * 1000;
                                        o.SwMiktar = o.Miktar;
                                    }
                                    else
                                    {
                                        o.OlcuBrNet = 1;// net
                                        o.Miktar = DorlevelMikCevir(o.SwMiktar, olcuBr);
                                    }
                                    break;
                                case 2:
                                    if (swOlcusu)
                                    {
                                        o.OlcuBrSw = 2; //Kilogram
                                        o.Miktar = o.BirimAgirlik * o.Adet;
                                        o.SwMiktar = o.Miktar;

                                    }
                                    else
                                    {
                                        o.OlcuBrNet = 2;
                                        o.Miktar = DorlevelMikCevir(o.SwMiktar, olcuBr);
                                    }
                                    break;
                            }
                        }
                    }
                    // The recursion sits inside the try, so an exception on a node is swallowed
                    // and also skips that node's subtree.
                    if (node.Nodes.Count > 0)
                    {
                        olcuBrDegistir(node.Nodes, olcuBr, Stok_kodu, swOlcusu);
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Renames every node whose StokKodu equals the old code, or every node when that code is
        /// empty. It updates StokKodu, StokAdi, the visible text and the node key. For example, all
        /// nodes coded "A-1" become "B-2" in one call.
        /// </summary>
        private void stokKoduDegistir(TreeNodeCollection nodesCollection, string Yeni_Stok_Kodu, string Stok_kodu)
        {
            for (int i = 0; i < nodesCollection.Count; i++)
            {
                var node = nodesCollection[i];
                var o = node.Tag as DorlevelAraBilesen;
                try
                {
                    if (node.Tag != null)
                    {
                        if ((o.StokKodu == Stok_kodu) || Stok_kodu == "")
                        {
                            o.StokKodu = Yeni_Stok_Kodu;
                            o.StokAdi = Yeni_Stok_Kodu;
                            node.Text = Yeni_Stok_Kodu;
                            node.Name = Yeni_Stok_Kodu;

                        }
                    }
                    if (node.Nodes.Count > 0)
                    {
                        stokKoduDegistir(node.Nodes, Yeni_Stok_Kodu, Stok_kodu);
                    }
                }
                catch
                { }
            }
        }
        #region Disable Enable Button
        /// <summary>
        /// Acts as a toggle: it excludes the subtree when it is currently sent and includes it
        /// otherwise. Both menu handlers act only on parent nodes.
        /// </summary>
        private void btnBilesenEnableDisable_Click(object sender, EventArgs e)
        {
            if (twNodes.SelectedNode != null)
                if (BilesenEnable())
                {
                    altindakiBilesenleriGondermeToolStripMenuItem_Click(null, null);
                }
                else
                {
                    altindakiBilesenleriGonderToolStripMenuItem_Click(null, null);
                }
        }
        /// <summary>
        /// True only when the selected node is a black "M" parent, that is, its subtree is
        /// currently sent. After DisableSubBilesen the node becomes "H", so this returns false.
        /// After EnableSubBilesen it is again a black "M", so this returns true.
        /// </summary>
        private bool BilesenEnable()
        {
            if (twNodes.SelectedNode != null)
                if (((twNodes.SelectedNode.Tag as DorlevelAraBilesen).Tip == "M" && (twNodes.SelectedNode.Tag as DorlevelAraBilesen).ParentNode && twNodes.SelectedNode.ForeColor == Color.Black))
                {
                    return true;
                }
                else
                    if (((twNodes.SelectedNode.Tag as DorlevelAraBilesen).Tip == "H" && (twNodes.SelectedNode.Tag as DorlevelAraBilesen).ParentNode)
                        || ((twNodes.SelectedNode.Tag as DorlevelAraBilesen).ParentNode && twNodes.SelectedNode.ForeColor == Color.Gray))
                {
                    return false;
                }
            return false;
        }
        private void btnBilesenEnableDisable_MouseEnter(object sender, EventArgs e)
        {
            if (twNodes.SelectedNode != null)
                if (BilesenEnable())
                    btnBilesenEnableDisable.ToolTipText = "Seçilen bileşenin altındakileri gönderme";
                else
                    btnBilesenEnableDisable.ToolTipText = "Seçilen bileşenin altındakileri de gönder";
        }
        #endregion
        /// <summary>
        /// Saves the description into the selected component when the text box loses focus. Nothing
        /// is stored when no node, or the empty initial node, is selected.
        /// </summary>
        private void txtBilesenAciklama_Leave(object sender, EventArgs e)
        {
            if (!(mySelectedNode == null || mySelectedNode.Text.Trim() == ""))
            {
                var component = (mySelectedNode.Tag as DorlevelAraBilesen);
                component.BilesenAciklamasi = txtBilesenAciklama.Text;
            }
        }
        /// <summary>
        /// The box is cleared first, so an empty or missing selection shows no leftover text. The
        /// label names the stock code being described.
        /// </summary>
        private void BilesenAciklamaDoldur()
        {
            txtBilesenAciklama.Text = "";
            if (!(mySelectedNode == null || mySelectedNode.Text.Trim() == ""))
            {
                var component = (mySelectedNode.Tag as DorlevelAraBilesen);
                txtBilesenAciklama.Text = component.BilesenAciklamasi;
                lblBilesenAciklama.Text = "Bileşen Açıklaması ( " + component.StokKodu + " )";
            }
        }
        /// <summary>
        /// Disables the description for the top-level node. It is also disabled when nothing is
        /// selected, since FindRootNode(null) returns null, which equals the null selection.
        /// </summary>
        private void checkRootNode()
        {
            if (mySelectedNode == FindRootNode(mySelectedNode))
                txtBilesenAciklama.Enabled = false;
            else
                txtBilesenAciklama.Enabled = true;
        }
        private TreeNode FindRootNode(TreeNode treeNode)
        {
            if (treeNode != null)
            {
                while (treeNode.Parent != null)
                {
                    treeNode = treeNode.Parent;
                }
            }
            return treeNode;
        }

        /// <summary>
        /// Re-converts only the ERP quantity of nodes sharing the selected stock code. SwMiktar
        /// keeps its value, so switching back and forth cannot accumulate conversions.
        /// </summary>
        private void cmbDorlevelOlcuBr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mySelectedNode != null)
            {
                var component = mySelectedNode.Tag as DorlevelAraBilesen;
                olcuBrDegistir(twNodes.Nodes, cmbDorlevelOlcuBr.SelectedIndex, component.StokKodu, false);
                txtDorlevelMik.Text = olcuBrStrAyarla(component.Miktar) + " " + DorlevelMikStr(0);
            }
        }

        #endregion
        #endregion
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: a toolbar row of 24, an information row designed at 140, and the tree
        /// filling the rest. The image list keys give indices 0 assembly, 1 part and 2 grey part,
        /// which the tree code sets directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwTaskpaneHost));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMove = new System.Windows.Forms.Panel();
            this.tbcBilgi = new System.Windows.Forms.TabControl();
            this.tbBilesenBilgisi = new System.Windows.Forms.TabPage();
            this.lblNetMik = new System.Windows.Forms.Label();
            this.txtDorlevelMik = new System.Windows.Forms.TextBox();
            this.cmbDorlevelOlcuBr = new System.Windows.Forms.ComboBox();
            this.lblBilesenAciklama = new System.Windows.Forms.Label();
            this.txtBilesenAciklama = new System.Windows.Forms.TextBox();
            this.cmbSolidOlcuBr = new System.Windows.Forms.ComboBox();
            this.lblSw = new System.Windows.Forms.Label();
            this.lblDorlevel = new System.Windows.Forms.Label();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.btnReceteGetir = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBaglan = new System.Windows.Forms.ToolStripButton();
            this.btnBaglantiyiKes = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPanelMove = new System.Windows.Forms.ToolStripButton();
            this.btnRehberAc = new System.Windows.Forms.ToolStripButton();
            this.btnBilesenEnableDisable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReceteKaydet = new System.Windows.Forms.ToolStripButton();
            this.twNodes = new System.Windows.Forms.TreeView();
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.altindakiBilesenleriGondermeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.altindakiBilesenleriGonderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlMove.SuspendLayout();
            this.tbcBilgi.SuspendLayout();
            this.tbBilesenBilgisi.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.contextMenuStripRightClick.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlMove, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.toolStripMenu, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.twNodes, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(361, 482);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // pnlMove
            // 
            this.pnlMove.Controls.Add(this.tbcBilgi);
            this.pnlMove.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMove.Location = new System.Drawing.Point(3, 27);
            this.pnlMove.Name = "pnlMove";
            this.pnlMove.Size = new System.Drawing.Size(355, 134);
            this.pnlMove.TabIndex = 5;
            // 
            // tbcBilgi
            // 
            this.tbcBilgi.Controls.Add(this.tbBilesenBilgisi);
            this.tbcBilgi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbcBilgi.Location = new System.Drawing.Point(0, 2);
            this.tbcBilgi.Name = "tbcBilgi";
            this.tbcBilgi.SelectedIndex = 0;
            this.tbcBilgi.Size = new System.Drawing.Size(355, 132);
            this.tbcBilgi.TabIndex = 1;
            // 
            // tbBilesenBilgisi
            // 
            this.tbBilesenBilgisi.Controls.Add(this.lblNetMik);
            this.tbBilesenBilgisi.Controls.Add(this.txtDorlevelMik);
            this.tbBilesenBilgisi.Controls.Add(this.cmbDorlevelOlcuBr);
            this.tbBilesenBilgisi.Controls.Add(this.lblBilesenAciklama);
            this.tbBilesenBilgisi.Controls.Add(this.txtBilesenAciklama);
            this.tbBilesenBilgisi.Controls.Add(this.cmbSolidOlcuBr);
            this.tbBilesenBilgisi.Controls.Add(this.lblSw);
            this.tbBilesenBilgisi.Controls.Add(this.lblDorlevel);
            this.tbBilesenBilgisi.Location = new System.Drawing.Point(4, 22);
            this.tbBilesenBilgisi.Name = "tbBilesenBilgisi";
            this.tbBilesenBilgisi.Padding = new System.Windows.Forms.Padding(3);
            this.tbBilesenBilgisi.Size = new System.Drawing.Size(347, 106);
            this.tbBilesenBilgisi.TabIndex = 1;
            this.tbBilesenBilgisi.Text = "Bileşen Bilgisi";
            this.tbBilesenBilgisi.UseVisualStyleBackColor = true;
            // 
            // lblNetMik
            // 
            this.lblNetMik.AutoSize = true;
            this.lblNetMik.Location = new System.Drawing.Point(209, 8);
            this.lblNetMik.Name = "lblNetMik";
            this.lblNetMik.Size = new System.Drawing.Size(121, 13);
            this.lblNetMik.TabIndex = 7;
            this.lblNetMik.Text = "Netsise Aktarılacak Mik.";
            // 
            // txtDorlevelMik
            // 
            this.txtDorlevelMik.Enabled = false;
            this.txtDorlevelMik.Location = new System.Drawing.Point(212, 25);
            this.txtDorlevelMik.Name = "txtDorlevelMik";
            this.txtDorlevelMik.Size = new System.Drawing.Size(118, 20);
            this.txtDorlevelMik.TabIndex = 6;
            // 
            // cmbDorlevelOlcuBr
            // 
            this.cmbDorlevelOlcuBr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDorlevelOlcuBr.FormattingEnabled = true;
            this.cmbDorlevelOlcuBr.Location = new System.Drawing.Point(132, 24);
            this.cmbDorlevelOlcuBr.Name = "cmbDorlevelOlcuBr";
            this.cmbDorlevelOlcuBr.Size = new System.Drawing.Size(74, 21);
            this.cmbDorlevelOlcuBr.TabIndex = 5;
            this.cmbDorlevelOlcuBr.SelectedIndexChanged += new System.EventHandler(this.cmbDorlevelOlcuBr_SelectedIndexChanged);
            // 
            // lblBilesenAciklama
            // 
            this.lblBilesenAciklama.AutoSize = true;
            this.lblBilesenAciklama.Location = new System.Drawing.Point(6, 48);
            this.lblBilesenAciklama.Name = "lblBilesenAciklama";
            this.lblBilesenAciklama.Size = new System.Drawing.Size(94, 13);
            this.lblBilesenAciklama.TabIndex = 4;
            this.lblBilesenAciklama.Text = "Bileşen Açıklaması";
            // 
            // txtBilesenAciklama
            // 
            this.txtBilesenAciklama.AcceptsReturn = true;
            this.txtBilesenAciklama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBilesenAciklama.Location = new System.Drawing.Point(9, 68);
            this.txtBilesenAciklama.MaxLength = 100;
            this.txtBilesenAciklama.Multiline = true;
            this.txtBilesenAciklama.Name = "txtBilesenAciklama";
            this.txtBilesenAciklama.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBilesenAciklama.Size = new System.Drawing.Size(321, 35);
            this.txtBilesenAciklama.TabIndex = 1;
            this.txtBilesenAciklama.Leave += new System.EventHandler(this.txtBilesenAciklama_Leave);
            // 
            // cmbSolidOlcuBr
            // 
            this.cmbSolidOlcuBr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSolidOlcuBr.FormattingEnabled = true;
            this.cmbSolidOlcuBr.Location = new System.Drawing.Point(6, 24);
            this.cmbSolidOlcuBr.Name = "cmbSolidOlcuBr";
            this.cmbSolidOlcuBr.Size = new System.Drawing.Size(120, 21);
            this.cmbSolidOlcuBr.TabIndex = 2;
            this.cmbSolidOlcuBr.SelectedIndexChanged += new System.EventHandler(this.cmbSolidOlcuBr_SelectedIndexChanged);
            // 
            // lblSw
            // 
            this.lblSw.AutoSize = true;
            this.lblSw.Location = new System.Drawing.Point(6, 8);
            this.lblSw.Name = "lblSw";
            this.lblSw.Size = new System.Drawing.Size(102, 13);
            this.lblSw.TabIndex = 0;
            this.lblSw.Text = "SolidWorks Ölçü Br.";
            // 
            // lblDorlevel
            // 
            this.lblDorlevel.AutoSize = true;
            this.lblDorlevel.Location = new System.Drawing.Point(129, 8);
            this.lblDorlevel.Name = "lblDorlevel";
            this.lblDorlevel.Size = new System.Drawing.Size(77, 13);
            this.lblDorlevel.TabIndex = 3;
            this.lblDorlevel.Text = "Dorlevel Ölçü Br.";
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnReceteGetir,
            this.toolStripSeparator3,
            this.btnBaglan,
            this.btnBaglantiyiKes,
            this.toolStripSeparator1,
            this.btnPanelMove,
            this.btnRehberAc,
            this.btnBilesenEnableDisable,
            this.toolStripSeparator2,
            this.btnReceteKaydet});
            this.toolStripMenu.Location = new System.Drawing.Point(0, 0);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Size = new System.Drawing.Size(361, 24);
            this.toolStripMenu.Stretch = true;
            this.toolStripMenu.TabIndex = 0;
            this.toolStripMenu.Text = "toolStrip1";
            // 
            // btnReceteGetir
            // 
            this.btnReceteGetir.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnReceteGetir.Image = ((System.Drawing.Image)(resources.GetObject("btnReceteGetir.Image")));
            this.btnReceteGetir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReceteGetir.Name = "btnReceteGetir";
            this.btnReceteGetir.Size = new System.Drawing.Size(23, 21);
            this.btnReceteGetir.ToolTipText = "Reçete Getir";
            this.btnReceteGetir.Click += new System.EventHandler(this.toolStripReceteGetir_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 24);
            // 
            // btnBaglan
            // 
            this.btnBaglan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBaglan.Image = ((System.Drawing.Image)(resources.GetObject("btnBaglan.Image")));
            this.btnBaglan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBaglan.Name = "btnBaglan";
            this.btnBaglan.Size = new System.Drawing.Size(23, 21);
            this.btnBaglan.Text = "&Save";
            this.btnBaglan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBaglan.ToolTipText = "Netsise Bağlan";
            this.btnBaglan.Click += new System.EventHandler(this.ToolStripBaglan_Click);
            // 
            // btnBaglantiyiKes
            // 
            this.btnBaglantiyiKes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBaglantiyiKes.Image = ((System.Drawing.Image)(resources.GetObject("btnBaglantiyiKes.Image")));
            this.btnBaglantiyiKes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBaglantiyiKes.Name = "btnBaglantiyiKes";
            this.btnBaglantiyiKes.Size = new System.Drawing.Size(23, 21);
            this.btnBaglantiyiKes.Text = "Baglantiyi Kes";
            this.btnBaglantiyiKes.Click += new System.EventHandler(this.BaglantiyiKes_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 24);
            // 
            // btnPanelMove
            // 
            this.btnPanelMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPanelMove.Image = ((System.Drawing.Image)(resources.GetObject("btnPanelMove.Image")));
            this.btnPanelMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPanelMove.Name = "btnPanelMove";
            this.btnPanelMove.Size = new System.Drawing.Size(23, 21);
            this.btnPanelMove.Text = "Bileşen Bilgisi";
            this.btnPanelMove.Click += new System.EventHandler(this.btnPanelMove_Click);
            // 
            // btnRehberAc
            // 
            this.btnRehberAc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRehberAc.Image = ((System.Drawing.Image)(resources.GetObject("btnRehberAc.Image")));
            this.btnRehberAc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRehberAc.Name = "btnRehberAc";
            this.btnRehberAc.Size = new System.Drawing.Size(23, 21);
            this.btnRehberAc.Text = "Rehber Aç";
            this.btnRehberAc.Click += new System.EventHandler(this.btnRehberAc_Click);
            // 
            // btnBilesenEnableDisable
            // 
            this.btnBilesenEnableDisable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBilesenEnableDisable.Image = ((System.Drawing.Image)(resources.GetObject("btnBilesenEnableDisable.Image")));
            this.btnBilesenEnableDisable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBilesenEnableDisable.Name = "btnBilesenEnableDisable";
            this.btnBilesenEnableDisable.Size = new System.Drawing.Size(23, 21);
            this.btnBilesenEnableDisable.Text = "Seçilen bileşenin altındakileri gönderme";
            this.btnBilesenEnableDisable.Click += new System.EventHandler(this.btnBilesenEnableDisable_Click);
            this.btnBilesenEnableDisable.MouseEnter += new System.EventHandler(this.btnBilesenEnableDisable_MouseEnter);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 24);
            // 
            // btnReceteKaydet
            // 
            this.btnReceteKaydet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnReceteKaydet.Image = ((System.Drawing.Image)(resources.GetObject("btnReceteKaydet.Image")));
            this.btnReceteKaydet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReceteKaydet.Name = "btnReceteKaydet";
            this.btnReceteKaydet.Size = new System.Drawing.Size(23, 21);
            this.btnReceteKaydet.Text = "Reçete Kaydet";
            this.btnReceteKaydet.Click += new System.EventHandler(this.btnReceteKaydet_Click);
            // 
            // twNodes
            // 
            this.twNodes.ContextMenuStrip = this.contextMenuStripRightClick;
            this.twNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.twNodes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.twNodes.FullRowSelect = true;
            this.twNodes.HideSelection = false;
            this.twNodes.Location = new System.Drawing.Point(3, 167);
            this.twNodes.Name = "twNodes";
            this.twNodes.Size = new System.Drawing.Size(355, 332);
            this.twNodes.TabIndex = 2;
            this.twNodes.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.twNodes_AfterLabelEdit);
            this.twNodes.DoubleClick += new System.EventHandler(this.twNodes_DoubleClick);
            this.twNodes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.twNodes_MouseDown);
            this.twNodes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.twNodes_MouseUp);
            // 
            // TreeImageList
            // 
            this.TreeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeImageList.ImageStream")));
            this.TreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeImageList.Images.SetKeyName(0, "assembly.GIF");
            this.TreeImageList.Images.SetKeyName(1, "Part.GIF");
            this.TreeImageList.Images.SetKeyName(2, "Part_gray.gif");
            // 
            // contextMenuStripRightClick
            // 
            this.contextMenuStripRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.altindakiBilesenleriGondermeToolStripMenuItem,
            this.altindakiBilesenleriGonderToolStripMenuItem});
            this.contextMenuStripRightClick.Name = "contextMenuStripRightClick";
            this.contextMenuStripRightClick.Size = new System.Drawing.Size(237, 48);
            // 
            // altindakiBilesenleriGondermeToolStripMenuItem
            // 
            this.altindakiBilesenleriGondermeToolStripMenuItem.Name = "altindakiBilesenleriGondermeToolStripMenuItem";
            this.altindakiBilesenleriGondermeToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.altindakiBilesenleriGondermeToolStripMenuItem.Text = "Altındaki Bileşenleri Gönderme";
            this.altindakiBilesenleriGondermeToolStripMenuItem.Click += new System.EventHandler(this.altindakiBilesenleriGondermeToolStripMenuItem_Click);
            // 
            // altindakiBilesenleriGonderToolStripMenuItem
            // 
            this.altindakiBilesenleriGonderToolStripMenuItem.Name = "altindakiBilesenleriGonderToolStripMenuItem";
            this.altindakiBilesenleriGonderToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.altindakiBilesenleriGonderToolStripMenuItem.Text = "Altındaki Bileşenleri de Gönder";
            this.altindakiBilesenleriGonderToolStripMenuItem.Click += new System.EventHandler(this.altindakiBilesenleriGonderToolStripMenuItem_Click);
            // 
            // SwTaskpaneHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SwTaskpaneHost";
            this.Size = new System.Drawing.Size(361, 482);
            this.Load += new System.EventHandler(this.SwTaskpaneHost_Load);
            this.Leave += new System.EventHandler(this.SwTaskpaneHost_Leave);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlMove.ResumeLayout(false);
            this.tbcBilgi.ResumeLayout(false);
            this.tbBilesenBilgisi.ResumeLayout(false);
            this.tbBilesenBilgisi.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.contextMenuStripRightClick.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
