/*
 * Builds the WinForms login whose fields feed CommunicationService.NetsiseBaglan. The constructor
 * fills each list, lays out the rows through Ekle, and then calls sessionOku, which selects the
 * first entries and overrides them from registry.data when that file exists. The company list
 * holds only the Database value of the ERP connection string, and the business and branch lists
 * hold one fixed entry each. Clicking the button or pressing Enter passes the fields to the
 * service, and the form hides when the service reports success.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NetOpenX50;

namespace dorlevelDB
{
    /// <summary>
    /// ERP login with the fields NetsiseBaglan takes. The choices and user name that the last
    /// login saved in registry.data are filled in again. After the login the form hides and the
    /// program keeps serving the task pane.
    /// </summary>
    public class GirisForm : Form
    {
        /// <summary>
        /// This is the same instance that Program publishes for remote calls, so a successful login
        /// here connects the object that callers use.
        /// </summary>
        private readonly CommunicationService servis;
        private readonly ComboBox cmbVtTipi = new ComboBox();
        private readonly ComboBox cmbSirket = new ComboBox();
        private readonly TextBox txtKuladi = new TextBox();
        private readonly TextBox txtSifre = new TextBox();
        private readonly ComboBox cmbIsletme = new ComboBox();
        private readonly ComboBox cmbSube = new ComboBox();
        private readonly Button btnBaglan = new Button();

        public GirisForm(CommunicationService servis)
        {
            this.servis = servis;
            Text = "Dorlevel Bağlantı";
            ClientSize = new Size(320, 240);
            // In the order of TVTTipi.
            cmbVtTipi.Items.AddRange(new object[] { "MSSQL", "ORACLE" });
            cmbVtTipi.DropDownStyle = ComboBoxStyle.DropDownList;
            DbConnectionStringBuilder erp = new DbConnectionStringBuilder();
            // The config file must hold an ERP connection string with a Database key; without one
            // the form cannot be built.
            erp.ConnectionString = ConfigurationManager.ConnectionStrings["ERP"].ConnectionString;
            cmbSirket.Items.Add(erp["Database"]);
            cmbIsletme.Items.Add("1");
            cmbSube.Items.Add("0");
            txtSifre.PasswordChar = '*';
            Ekle("Veritabanı Tipi", cmbVtTipi);
            Ekle("Şirket", cmbSirket);
            Ekle("Kullanıcı Adı", txtKuladi);
            Ekle("Şifre", txtSifre);
            Ekle("İşletme", cmbIsletme);
            Ekle("Şube", cmbSube);
            btnBaglan.Text = "Bağlan";
            btnBaglan.Location = new Point(120, 200);
            btnBaglan.Click += btnBaglan_Click;
            Controls.Add(btnBaglan);
            AcceptButton = btnBaglan;
            // This has to run after the lists are filled, because selecting index 0 in an empty
            // list throws.
            sessionOku();
        }

        private void Ekle(string etiket, Control kontrol)
        {
            // Each Ekle call adds two controls, so rows sit 30 pixels apart: the first call gives
            // y = 12, the second (Count 2) gives 42, and the sixth (Count 10) gives 162. The
            // button is added after all of them and does not shift the rows.
            int y = 12 + Controls.Count / 2 * 30;
            Controls.Add(new Label { Text = etiket, Location = new Point(12, y + 3), AutoSize = true });
            kontrol.Location = new Point(120, y);
            kontrol.Width = 180;
            Controls.Add(kontrol);
        }

        /// <summary>
        /// Reads the five strings in the order CommunicationService.sessionYaz writes them.
        /// </summary>
        private void sessionOku()
        {
            cmbVtTipi.SelectedIndex = 0;
            cmbSirket.SelectedIndex = 0;
            cmbIsletme.SelectedIndex = 0;
            cmbSube.SelectedIndex = 0;
            // The file is looked for next to the running assembly, not in the working directory.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "registry.data");
            if (!File.Exists(path))
                return;
            using (BinaryReader oku = new BinaryReader(File.OpenRead(path)))
            {
                // The indexes are stored as text. The company, business and branch lists have one
                // item each, so any saved index other than 0 or -1 throws here.
                cmbVtTipi.SelectedIndex = int.Parse(oku.ReadString());
                cmbSirket.SelectedIndex = int.Parse(oku.ReadString());
                txtKuladi.Text = oku.ReadString();
                cmbIsletme.SelectedIndex = int.Parse(oku.ReadString());
                cmbSube.SelectedIndex = int.Parse(oku.ReadString());
            }
        }

        private void btnBaglan_Click(object sender, EventArgs e)
        {
            // Passes the type text and the same index cast to TVTTipi, then the company, user
            // name, password and branch number parsed from its text, then the business, type,
            // company and branch indexes as strings.
            if (servis.NetsiseBaglan(cmbVtTipi.Text, (TVTTipi)cmbVtTipi.SelectedIndex, cmbSirket.Text, txtKuladi.Text, txtSifre.Text,
                int.Parse(cmbSube.Text), cmbIsletme.SelectedIndex.ToString(), cmbVtTipi.SelectedIndex.ToString(),
                cmbSirket.SelectedIndex.ToString(), cmbSube.SelectedIndex.ToString()))
            {
                // Hide rather than Close keeps the message loop of Application.Run alive, so the
                // process goes on serving the published service. A failed login leaves the form
                // open for another try.
                Hide();
            }
        }
    }
}
