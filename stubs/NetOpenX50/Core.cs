// Stand-in for the ERP's core COM library (messages, session, SQL text helpers) that the
// dorlevelDB helper calls.
using System;
using System.Windows.Forms;
using NetOpenX50;

namespace DorlevelCOMLibrary50
{
    public interface INetInterOp
    {
        object GetObject();
    }

    public interface ICore
    {
        Win32Kutuphanesi NetLibWin32();
        OturumKutuphanesi NetLibSession();
        VeriTabaniKutuphanesi NetLibDB();
    }

    internal class DorlevelCore : ICore
    {
        private readonly Sirket sirket;

        internal DorlevelCore(Sirket sirket)
        {
            this.sirket = sirket;
        }

        public Win32Kutuphanesi NetLibWin32()
        {
            return new Win32Kutuphanesi();
        }

        public OturumKutuphanesi NetLibSession()
        {
            return new OturumKutuphanesi(sirket.Kullanici);
        }

        public VeriTabaniKutuphanesi NetLibDB()
        {
            return new VeriTabaniKutuphanesi(sirket);
        }
    }

    public class Win32Kutuphanesi
    {
        /// <summary>The version of this stand-in ERP.</summary>
        public static readonly Version Surum = new Version(5, 0, 12);

        /// <summary>
        /// Shows a message (type 1 asks Yes/No) and returns the DialogResult as int. A test that
        /// runs without a screen puts its own answer here.
        /// </summary>
        public static Func<string, int, int> MesajGoster = (mesaj, tip) =>
            (int)MessageBox.Show(mesaj, "ERP", tip == 1 ? MessageBoxButtons.YesNo : MessageBoxButtons.OK);

        public bool OnayliSurumKontrol(int Ana, int Ara, int Yama)
        {
            return Surum >= new Version(Ana, Ara, Yama);
        }

        public int ShowDorlevelMesaj(string Mesaj, int Tip)
        {
            return MesajGoster(Mesaj, Tip);
        }
    }

    public class OturumKutuphanesi
    {
        internal OturumKutuphanesi(string kullanici)
        {
            DorlevelUserName = kullanici;
        }

        public string DorlevelUserName { get; private set; }
    }

    public class VeriTabaniKutuphanesi
    {
        private readonly Sirket sirket;

        internal VeriTabaniKutuphanesi(Sirket sirket)
        {
            this.sirket = sirket;
        }

        public string DBFloatStr(double Sayi)
        {
            return sirket.FloatToDBStr(Sayi);
        }

        /// <summary>The text as a quoted SQL literal, or NULL.</summary>
        public string Trnk(string Metin)
        {
            return Metin == null ? "NULL" : "'" + Metin.Replace("'", "''") + "'";
        }
    }
}
