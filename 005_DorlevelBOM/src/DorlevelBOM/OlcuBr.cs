/*
 * Plain data holder pairing a stock code with three unit strings and two pairs of double values;
 * each property reads and writes its own private field with no checks or conversion.
 */
namespace DorlevelBOM
{
    public class OlcuBr
    {
        /// <summary>
        /// Stok_Kodu mirrors DorlevelStok.StokKodu, but OlcuBr does not derive from DorlevelStok,
        /// so the two types cannot stand in for each other.
        /// </summary>
        private string _stokKodu;

        public string Stok_Kodu
        {
            get
            {
                return _stokKodu;
            }
            set
            {
                _stokKodu = value;
            }
        }

        private string _olcuBr1;

        public string OlcuBr1
        {
            get
            {
                return _olcuBr1;
            }
            set
            {
                _olcuBr1 = value;
            }
        }

        private string _olcuBr2;

        public string OlcuBr2
        {
            get
            {
                return _olcuBr2;
            }
            set
            {
                _olcuBr2 = value;
            }
        }

        private string _olcuBr3;

        public string OlcuBr3
        {
            get
            {
                return _olcuBr3;
            }
            set
            {
                _olcuBr3 = value;
            }
        }
        /// <summary>
        /// pay_1/payda_1 and pay2/payda2 are kept as separate doubles and nothing here divides
        /// them, so a zero payda value is stored as given.
        /// </summary>
        private double _pay1;

        public double pay_1
        {
            get
            {
                return _pay1;
            }
            set
            {
                _pay1 = value;
            }
        }

        private double _payda1;

        public double payda_1
        {
            get
            {
                return _payda1;
            }
            set
            {
                _payda1 = value;
            }
        }

        private double _pay2;

        public double pay2
        {
            get
            {
                return _pay2;
            }
            set
            {
                _pay2 = value;
            }
        }

        private double _payda2;

        public double payda2
        {
            get
            {
                return _payda2;
            }
            set
            {
                _payda2 = value;
            }
        }

    }
}
