/*
 * Turns a SolidWorks bill-of-materials table into a tree of recipe objects.
 * ReceteIslemleri.ReceteDoldur walks the table from row 1 down and reads each row's nesting depth
 * from the leading pairs of spaces in column 1. It hands each deeper run of rows to
 * InternalReceteDoldur, which recurses further and advances the shared row index i by ref, so each
 * row is read once. Every row becomes a DorlevelAraBilesen added to its parent's BilesenListesi
 * with a back link in UstBilesen, under a DorlevelMamul root, and getComponentMass supplies a
 * per-row weight from the component behind that row.
 */
using System;
using System.Collections.Generic;
using SolidWorks.Interop.sldworks;

namespace DorlevelBOM
{
    /// <summary>
    /// Base of the hierarchy holding the stock code and name; ReceteDoldur fills both from the same
    /// column-1 text.
    /// </summary>
    public class DorlevelStok
    {
        private string _stokKodu;

        public string StokKodu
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

        private string _stokAdi;

        public string StokAdi
        {
            get
            {
                return _stokAdi;
            }
            set
            {
                _stokAdi = value;
            }
        }

        public DorlevelStok()
        {
        }
    }

    /// <summary>
    /// One BOM row. ReceteDoldur sets ReceteID to the row index and UstReceteID to the parent row's
    /// index (0 for top-level rows), and leaves Tip, NetsiseGonder, ParentNode and SwMiktar at
    /// their defaults.
    /// </summary>
    public class DorlevelBilesen : DorlevelStok
    {
        private byte _olcuBrSw;   //SolidWorks tarafındaki ölçü birimi kodu (stok kartın kullandığı ölçü birimi değil)

        public byte OlcuBrSw
        {
            get
            {
                return _olcuBrSw;
            }
            set
            {
                _olcuBrSw = value;
            }
        }

        private byte _olcuBrNet;  //Dorlevel tarafındaki ölçü birimi kodu (stok kartın kullandığı ölçü birimi)

        public byte OlcuBrNet
        {
            get
            {
                return _olcuBrNet;
            }
            set
            {
                _olcuBrNet = value;
            }
        }

        /// <summary>
        /// Miktar and Adet are both parsed from column 3 of the same row, so after ReceteDoldur
        /// they hold equal values.
        /// </summary>
        private double _miktar;

        public double Miktar
        {
            get
            {
                return _miktar;
            }
            set
            {
                _miktar = value;
            }
        }

        private int _receteID;

        public int ReceteID
        {
            get
            {
                return _receteID;
            }
            set
            {
                _receteID = value;
            }
        }

        private int _ustReceteID;

        public int UstReceteID
        {
            get
            {
                return _ustReceteID;
            }
            set
            {
                _ustReceteID = value;
            }
        }

        /// <summary>
        /// Position of the row among its siblings, zero-padded to four digits: the third child gets
        /// "0003". The count restarts in each call, so every nesting level has its own numbering.
        /// </summary>
        private string _opNo;

        public string opNo
        {
            get
            {
                return _opNo;
            }
            set
            {
                _opNo = value;
            }
        }

        private string _tip;

        public string Tip
        {
            get
            {
                return _tip;
            }
            set
            {
                _tip = value;
            }
        }

        /// <summary>
        /// TreeViewSerializer.SaveNodes writes a node, and its subtree with it, only when this flag
        /// is true.
        /// </summary>
        private bool _netsiseGonder;

        public bool NetsiseGonder
        {
            get
            {
                return _netsiseGonder;
            }
            set
            {
                _netsiseGonder = value;
            }
        }

        private bool _parentNode;

        public bool ParentNode
        {
            get
            {
                return _parentNode;
            }
            set
            {
                _parentNode = value;
            }
        }

        /// <summary>
        /// Filled from getComponentMass for the row's component; it is 0 when no component or model
        /// document is found.
        /// </summary>
        private double _birimAgirlik;

        public double BirimAgirlik
        {
            get
            {
                return _birimAgirlik;
            }
            set
            {
                _birimAgirlik = value;
            }
        }

        private double _adet;

        public double Adet
        {
            get
            {
                return _adet;
            }
            set
            {
                _adet = value;
            }
        }

        private string _bilesenAciklamasi;

        public string BilesenAciklamasi
        {
            get
            {
                return _bilesenAciklamasi;
            }
            set
            {
                _bilesenAciklamasi = value;
            }
        }

        private double _swMiktar;

        public double SwMiktar
        {
            get
            {
                return _swMiktar;
            }
            set
            {
                _swMiktar = value;
            }
        }

        public DorlevelBilesen()
        {
        }
    }

    /// <summary>
    /// Node that can own children. BilesenListesi starts as an empty list so Add works at once;
    /// assigning null through the setter would make later Add calls throw.
    /// </summary>
    public class DorlevelAraBilesen : DorlevelBilesen
    {
        private List<DorlevelBilesen> _bilesenListesi = new List<DorlevelBilesen>();

        public List<DorlevelBilesen> BilesenListesi
        {
            get
            {
                return _bilesenListesi;
            }
            set
            {
                _bilesenListesi = value;
            }
        }

        /// <summary>
        /// Parent link: the DorlevelMamul root for top-level rows, otherwise the row this one was
        /// nested under.
        /// </summary>
        private DorlevelAraBilesen _ustBilesen;

        public DorlevelAraBilesen UstBilesen
        {
            get
            {
                return _ustBilesen;
            }
            set
            {
                _ustBilesen = value;
            }
        }
    }

    /// <summary>
    /// Root of the tree returned by ReceteDoldur; it adds no members, and its own fields stay at
    /// their defaults because no table row describes it.
    /// </summary>
    public class DorlevelMamul : DorlevelAraBilesen
    {
    }


    public static class ReceteIslemleri
    {
        public const string IndentPrefix = "  ";

        /// <summary>
        /// Builds level-1 copies of IndentPrefix: level 1 gives "", level 3 gives four spaces, and
        /// level 0 or below also gives "".
        /// </summary>
        private static string PrepareIndentPrefix(int level)
        {
            var prefix = string.Empty;
            for (int i = 0; i < level - 1; i++)
            {
                prefix += IndentPrefix;
            }
            return prefix;
        }

        /// <summary>
        /// True when the text goes at least one indent deeper than prefix. Example: prefix "  ",
        /// text "    C" leaves "  C", which starts with IndentPrefix, so true. Both callers test
        /// OuterLevel first, so the prefix is present when they call this.
        /// </summary>
        private static bool InnerLevel(string prefix, string stokkodu)
        {
            if (stokkodu.StartsWith(prefix))
            {
                stokkodu = stokkodu.Remove(0, prefix.Length);
                return stokkodu.StartsWith(IndentPrefix);
            }
            else
                throw new Exception("parse işleminde problem!");
        }

        /// <summary>
        /// True when the text is shallower than prefix. With the empty level-1 prefix it is always
        /// false, so at top level only the row count ends the loop.
        /// </summary>
        private static bool OuterLevel(string prefix, string stokkodu)
        {
            return !stokkodu.StartsWith(prefix);
        }

        /// <summary>
        /// Reads the consecutive rows at this depth into nab.BilesenListesi, starting at row i and
        /// leaving i on the first shallower row or at RowCount. nab2 holds the last row added here,
        /// so deeper rows that follow become its children; UstID is the parent's row index.
        /// </summary>
        private static void InternalReceteDoldur(DorlevelAraBilesen nab, TableAnnotation TA, ref int i, int level, int UstID, string ConfigurName)
        {
            string prefix = PrepareIndentPrefix(level);

            int opIndex = 0;

            DorlevelAraBilesen nab2 = null;

            while (i != TA.RowCount && !OuterLevel(prefix, TA.get_DisplayedText(i, 1)))
            {
                if (InnerLevel(prefix, TA.get_DisplayedText(i, 1)))
                {
                    // i - 1 is evaluated before the call runs, so it is the previous row, the one
                    // held in nab2. ++level passes level+1 down, and the next line restores it.
                    InternalReceteDoldur(nab2, TA, ref i, ++level, i - 1, ConfigurName);
                    level--;
                }

                // The recursion can stop on a row that closes several levels at once. Trace rows
                // A, "  B", "    C", D: the level-3 call stops on D, this check makes level 2 stop
                // as well, and D is then added at the top.
                if (i == TA.RowCount || OuterLevel(prefix, TA.get_DisplayedText(i, 1)))
                    break;

                DorlevelAraBilesen nabToAdd = new DorlevelAraBilesen()
                {
                    StokKodu = TA.get_DisplayedText(i, 1).TrimStart(' '),
                    StokAdi = TA.get_DisplayedText(i, 1).TrimStart(' '),
                    Miktar = Convert.ToDouble(TA.get_DisplayedText(i, 3)),
                    UstBilesen = nab,
                    ReceteID = i,
                    UstReceteID = UstID,
                    opNo = (++opIndex).ToString().PadLeft(4, '0'),
                    OlcuBrSw = 0,
                    OlcuBrNet = 0,
                    BirimAgirlik = getComponentMass(TA, ConfigurName, i),
                    Adet = Convert.ToDouble(TA.get_DisplayedText(i, 3)),
                    BilesenAciklamasi = "",
                };

                nab2 = nabToAdd;

                nab.BilesenListesi.Add(nabToAdd);

                // This increment, together with the ones made inside the recursive calls through
                // ref, is what moves the scan forward.
                i++;
            };
        }

        /// <summary>
        /// Starts at row 1, skipping row 0, and stops at RowCount. Top-level rows keep their text
        /// untrimmed and get UstReceteID 0 and UstBilesen retVal.
        /// </summary>
        public static DorlevelMamul ReceteDoldur(TableAnnotation TA, string ConfigurName)
        {
            DorlevelMamul retVal = new DorlevelMamul();
            int opIndex = 0;

            int i = 1;

            DorlevelAraBilesen nab = null;

            while (i != TA.RowCount && !OuterLevel(PrepareIndentPrefix(1), TA.get_DisplayedText(i, 1)))
            {
                // A deeper row is handed to the last top-level item, nab, at level 2, with parent
                // ID i - 1, which equals that item's ReceteID.
                if (InnerLevel(PrepareIndentPrefix(1), TA.get_DisplayedText(i, 1)))
                    InternalReceteDoldur(nab, TA, ref i, 2, i - 1, ConfigurName);

                if (i == TA.RowCount || OuterLevel(PrepareIndentPrefix(1), TA.get_DisplayedText(i, 1)))
                    break;

                DorlevelAraBilesen nabToAdd = new DorlevelAraBilesen()
                {
                    StokKodu = TA.get_DisplayedText(i, 1),
                    StokAdi = TA.get_DisplayedText(i, 1),
                    Miktar = Convert.ToDouble(TA.get_DisplayedText(i, 3)),
                    UstBilesen = retVal,
                    ReceteID = i,
                    UstReceteID = 0,
                    opNo = (++opIndex).ToString().PadLeft(4, '0'),
                    OlcuBrSw = 0,
                    OlcuBrNet = 0,
                    BirimAgirlik = getComponentMass(TA, ConfigurName, i),
                    Adet = Convert.ToDouble(TA.get_DisplayedText(i, 3)),
                    BilesenAciklamasi = "",
                };

                nab = nabToAdd;

                retVal.BilesenListesi.Add(nabToAdd);

                i++;
            };

            return retVal;
        }

        #region SolidWorks

        /// <summary>
        /// Casts to BomTableAnnotation, which throws InvalidCastException for any other table type.
        /// It asks for the components on RowNo in configuration ConfigName and uses only the first.
        /// Element 5 of the GetMassProperties array is returned, and 0 when the list, the component
        /// or its model document is null.
        /// </summary>
        private static double getComponentMass(TableAnnotation swTableAnn, string ConfigName, int RowNo)
        {
            double massVal = 0;

            object[] oComponentsList = null;
            object oComponent = null;
            Component2 swComponent = null;
            ModelDoc2 swCompModDoc = null;

            BomTableAnnotation swBOMAnn = default(BomTableAnnotation);
            swBOMAnn = (BomTableAnnotation)swTableAnn;

            //Get componets from BOM table annotation.
            oComponentsList = (object[])swBOMAnn.GetComponents2(RowNo, ConfigName);

            if (!(oComponentsList == null))
            {
                oComponent = oComponentsList[0];
                swComponent = (Component2)oComponent;
                if (swComponent != null)
                {
                    swCompModDoc = (ModelDoc2)swComponent.GetModelDoc();
                    if (swCompModDoc != null)
                    {
                        var massProps = swCompModDoc.GetMassProperties();
                        massVal = (massProps as double[])[5];
                    }
                }
            }

            return massVal;
        }

        #endregion


    }
}
