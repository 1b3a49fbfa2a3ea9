namespace SharedInterface
{
    /// <summary>
    /// The helper program's (dorlevelDB) remoted service as the SolidWorks task pane calls it.
    /// </summary>
    public interface ICommunicationService1
    {
        bool Bagli();

        string StokRehberi();

        void BaglantiyiKes();

        void DorlevelKonfigKaydet();

        string getOlcuBr(string Stok_Kodu);

        void OlcuBrOranı(string Stok_Kodu);
    }
}
