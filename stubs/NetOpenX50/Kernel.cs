// Stand-in for the ERP's COM API (kernel, company connection, record sets and lookup dialog) that
// the dorlevelDB helper calls. A company is a PostgreSQL database on the server that the helper's
// config names in connectionStrings "ERP"; record sets run the SQL they are given there.
// The stand-in does not check the ERP user's password.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DorlevelCOMLibrary50;
using Npgsql;

namespace NetOpenX50
{
    public enum TVTTipi
    {
        vtMSSQL,
        vtOracle
    }

    public enum TTransactionTipi
    {
        tstStart,
        tstCommit,
        tstRollback
    }

    public class Kernel
    {
        private readonly NpgsqlConnectionStringBuilder sunucu;
        private readonly List<Sirket> sirketler = new List<Sirket>();
        private INetInterOp cagiran;

        public Kernel()
        {
            sunucu = new NpgsqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["ERP"].ConnectionString);
        }

        /// <summary>The database user of the ERP's settings: the one in the config.</summary>
        public string RegistryDBUser
        {
            get { return sunucu.Username; }
        }

        public string RegistryDBPassword
        {
            get { return sunucu.Password; }
        }

        public void SetCallerApplication(INetInterOp CallerApplication)
        {
            cagiran = CallerApplication;
        }

        /// <summary>
        /// Opens the company's database as the given database user; the ERP user is who records
        /// are written for.
        /// </summary>
        public Sirket yeniSirket(TVTTipi VTTipi, string SirketAdi, string DBKullanici, string DBSifre, string Kullanici, string Sifre, int Sube)
        {
            if (cagiran == null)
                throw new InvalidOperationException("SetCallerApplication must be called before a company is opened.");
            NpgsqlConnectionStringBuilder baglanti = new NpgsqlConnectionStringBuilder(sunucu.ConnectionString);
            baglanti.Database = SirketAdi;
            baglanti.Username = DBKullanici;
            baglanti.Password = DBSifre;
            Sirket sirket = new Sirket(new NpgsqlConnection(baglanti.ConnectionString), Kullanici, Sube);
            sirketler.Add(sirket);
            return sirket;
        }

        public NetRS yeniNetRS(Sirket Sirket)
        {
            return new NetRS(Sirket);
        }

        public ICore yeniDorlevelCore(Sirket Sirket)
        {
            return new DorlevelCore(Sirket);
        }

        public void FreeDorlevelLibrary()
        {
            foreach (Sirket sirket in sirketler)
                sirket.Baglanti.Close();
            sirketler.Clear();
        }
    }

    public class Sirket
    {
        internal const string TarihBicimi = "yyyy-MM-dd";
        internal readonly NpgsqlConnection Baglanti;
        internal readonly string Kullanici;
        internal NpgsqlTransaction Islem;

        public Sirket()
        {
        }

        internal Sirket(NpgsqlConnection baglanti, string kullanici, int sube)
        {
            Baglanti = baglanti;
            Kullanici = kullanici;
            IntSubeKodu = sube;
            // The stand-in ERP has a single enterprise.
            IntIsletmeKodu = 1;
            Baglanti.Open();
        }

        public int IntIsletmeKodu { get; private set; }

        public int IntSubeKodu { get; private set; }

        public string DateToDBStr(DateTime Tarih)
        {
            return Tarih.ToString(TarihBicimi, CultureInfo.InvariantCulture);
        }

        public string FloatToDBStr(double Sayi)
        {
            return Sayi.ToString(CultureInfo.InvariantCulture);
        }

        internal NpgsqlCommand Komut(string sql)
        {
            return new NpgsqlCommand(sql, Baglanti, Islem);
        }

        /// <summary>
        /// Lets the user pick a row of the table, showing the named fields under their captions;
        /// returns the first field of the row picked, or null.
        /// </summary>
        public string GenelRehber(string Tablo, string Alan1, string Baslik1, int G1, string Alan2, string Baslik2, int G2,
            string Alan3, string Baslik3, int G3, string Alan4, string Baslik4, int G4, string Alan5, string Baslik5, int G5,
            string FormBaslik, string Ek1, int Ek2, string Ek3)
        {
            string[] alanlar = { Alan1, Alan2, Alan3, Alan4, Alan5 };
            string[] basliklar = { Baslik1, Baslik2, Baslik3, Baslik4, Baslik5 };
            int alanSayisi = alanlar.Count(a => a != "");
            using (Form form = new Form())
            using (ListView liste = new ListView())
            using (Button sec = new Button())
            {
                form.Text = FormBaslik;
                form.Size = new System.Drawing.Size(420, 320);
                liste.View = View.Details;
                liste.FullRowSelect = true;
                liste.MultiSelect = false;
                liste.Dock = DockStyle.Fill;
                for (int i = 0; i < alanSayisi; i++)
                    liste.Columns.Add(basliklar[i], 180);
                using (NpgsqlCommand komut = Komut("SELECT " + string.Join(", ", alanlar.Take(alanSayisi)) + " FROM " + Tablo + " ORDER BY 1"))
                using (NpgsqlDataReader okuyucu = komut.ExecuteReader())
                {
                    while (okuyucu.Read())
                    {
                        ListViewItem satir = liste.Items.Add(Convert.ToString(okuyucu.GetValue(0)));
                        for (int i = 1; i < alanSayisi; i++)
                            satir.SubItems.Add(Convert.ToString(okuyucu.GetValue(i)));
                    }
                }
                sec.Text = "Seç";
                sec.Dock = DockStyle.Bottom;
                sec.DialogResult = DialogResult.OK;
                liste.DoubleClick += (s, e) => form.DialogResult = DialogResult.OK;
                form.Controls.Add(liste);
                form.Controls.Add(sec);
                form.AcceptButton = sec;
                if (form.ShowDialog() == DialogResult.OK && liste.SelectedItems.Count > 0)
                    return liste.SelectedItems[0].Text;
                return null;
            }
        }
    }

    public class NetRS
    {
        private readonly Sirket sirket;
        private Dictionary<string, object> satir;

        internal NetRS(Sirket sirket)
        {
            this.sirket = sirket;
        }

        /// <summary>Runs the query and keeps its first row; false when it has none.</summary>
        public bool Ac(string Sql)
        {
            satir = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            using (NpgsqlCommand komut = sirket.Komut(Sql))
            using (NpgsqlDataReader okuyucu = komut.ExecuteReader())
            {
                if (!okuyucu.Read())
                    return false;
                for (int i = 0; i < okuyucu.FieldCount; i++)
                {
                    if (!satir.ContainsKey(okuyucu.GetName(i)))
                        satir.Add(okuyucu.GetName(i), okuyucu.GetValue(i));
                }
                return true;
            }
        }

        public void Calistir(string Sql)
        {
            using (NpgsqlCommand komut = sirket.Komut(Sql))
            {
                komut.ExecuteNonQuery();
            }
        }

        /// <summary>A transaction spans every record set of the company.</summary>
        public void DorlevelTransaction(TTransactionTipi Tip)
        {
            switch (Tip)
            {
                case TTransactionTipi.tstStart:
                    sirket.Islem = sirket.Baglanti.BeginTransaction();
                    break;
                case TTransactionTipi.tstCommit:
                    sirket.Islem.Commit();
                    sirket.Islem = null;
                    break;
                case TTransactionTipi.tstRollback:
                    sirket.Islem.Rollback();
                    sirket.Islem = null;
                    break;
            }
        }

        public Alan FieldByName(string AlanAdi)
        {
            return new Alan(satir[AlanAdi]);
        }
    }

    public class Alan
    {
        private readonly object deger;

        internal Alan(object deger)
        {
            this.deger = deger;
        }

        /// <summary>Null for a NULL value; dates in the form DateToDBStr gives.</summary>
        public string AsString
        {
            get
            {
                if (deger is DBNull)
                    return null;
                if (deger is DateTime)
                    return ((DateTime)deger).ToString(Sirket.TarihBicimi, CultureInfo.InvariantCulture);
                return Convert.ToString(deger, CultureInfo.InvariantCulture);
            }
        }

        public double AsFloat
        {
            get { return deger is DBNull ? 0 : Convert.ToDouble(deger, CultureInfo.InvariantCulture); }
        }

        public int AsInteger
        {
            get { return deger is DBNull ? 0 : Convert.ToInt32(deger, CultureInfo.InvariantCulture); }
        }
    }
}
