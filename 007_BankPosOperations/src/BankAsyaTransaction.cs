/*
 * Sends a card sale to a remote payment service as one XML request and turns the reply into an
 * OpResult. DoSalesTransaction first stores the card and sale details on the inherited
 * CreditCardInformation and SalesInformation properties. DoSale then reads them back to fill a
 * fixed XML template, percent-encodes the result into a configured URL and issues an HTTP request.
 * The reply bytes are decoded as ISO-8859-9 and passed to ConverXmlToOpResult, which reads the
 * HostResponse attributes and, for any result code other than "0000", looks up a message in
 * GetErrorHashTable. DoSale and the parser both read SalesInformation[0], so the two setters must
 * run before them.
 */
using System;
using System.Text;
using SaleUtility;
using System.Xml;
using System.Net;
using System.IO;

namespace BankPosOperations
{
    /// <summary>
    /// Overrides the SalesTransaction entry points, keeping the card and sale details in instance
    /// properties between calls, so an instance holds one sale's data at a time.
    /// </summary>
    public class BankAsyaTransaction : SalesTransaction
    {
        /// <summary>
        /// Replaces the whole card record on each call; controlId goes to the constructor, and
        /// DoSale later sends the record's ControlNumber as CVV2.
        /// </summary>
        private  void setCreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            this.CreditCardInformation = new CreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
        }

        private  void setSalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            // The order id is passed through BankOpLib.FillCharPrefix with 24 and '0' before
            // storage, so the value later sent as TrnxID and copied into OpResult.OrderId is that
            // result, not the raw orderId.
            SalesInformation si = new SalesInformation(BankOpLib.FillCharPrefix(orderId, 24, '0'), installmentCount, totalPrice);
            // DoSale and ConverXmlToOpResult read only SalesInformation[0], so any earlier
            // entry is replaced.
            this.SalesInformation.Clear();
            this.SalesInformation.Add(si);
        }

        public override SaleUtility.OpResult DoSalesTransaction(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, int installmentCount, double totalPrice, string firmcode, string username, string password, string terminalID)
        {
            // Both setters must run before DoSale, which reads the card record and
            // SalesInformation[0] while building the request.
            setCreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
            setSalesInformation(orderId, installmentCount, totalPrice);

            return DoSale(terminalID,firmcode,username, password);
        }

        /// <summary>
        /// Works in two stages: the first try produces strData, and the second sends it and returns
        /// the parsed OpResult. Exceptions from either stage are rethrown to the caller, so a
        /// network or parse failure surfaces as an exception rather than as an unsuccessful
        /// OpResult.
        /// </summary>
        private OpResult DoSale(string terminalID, string firmcode, string username, string password)
        {
            #region try

            // Declared outside the try so the sending stage can read the built XML.
            string strData = "";
            try
            {
                #region Hazır request'i derle
                XmlNode node;
                // The template's attributes hold placeholder defaults. Each SelectSingleNode below
                // finds its element by absolute path and overwrites attributes, so renaming an
                // element in the template makes that lookup return null and the next Attributes
                // access throw.
                XmlDocument requestDoc = new XmlDocument();

                // Açılış ve MerchantInfo'yu standart olarak koy.
                requestDoc.LoadXml(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
                         "<ePaymentMsg VersionInfo=\"2.0\" TT=\"Request\" RM=\"Direct\" CT=\"Money\">" +
                            "<Operation ActionType=\"Sale\">" +
                               "<OpData>" +
                                  "<MerchantInfo MerchantId=\"\" MerchantPassword=\"\" />" +
                                  "<ActionInfo>" +                              
                                     "<TrnxCommon TrnxID=\"\" Protocol=\"156\">" +
                                        "<AmountInfo Amount=\"0\" Currency=\"792\" />" +
                                     "</TrnxCommon>" +
                                     "<PaymentTypeInfo>" + 
                                        "<InstallmentInfo NumberOfInstallments=\"0\" />" + // kullanıcı taksit yapmamışsa 0 yolluyoruz.
                                     "</PaymentTypeInfo>" +
                                  "</ActionInfo>" +
                                  "<PANInfo PAN=\"\" ExpiryDate=\"\" CVV2=\"\" BrandID=\"\" />" +
								  "<OrderInfo><OrderLine>0</OrderLine></OrderInfo>"+
                                  "<OrgTrnxInfo />" +
                                  "<CustomData></CustomData>" +
                               "</OpData>" +
                            "</Operation>" +
                        "</ePaymentMsg>"
                        );


                // MerchantInfo doldur.
                node = requestDoc.SelectSingleNode("//ePaymentMsg/Operation/OpData/MerchantInfo");
                node.Attributes["MerchantId"].Value = username;
                node.Attributes["MerchantPassword"].Value = password;

                // ActionInfo doldur
                node = requestDoc.SelectSingleNode("//ePaymentMsg/Operation/OpData/ActionInfo/TrnxCommon");
                // TrnxID carries the FillCharPrefix result stored by setSalesInformation.
                node.Attributes["TrnxID"].Value = this.SalesInformation[0].OrderId;
                node = requestDoc.SelectSingleNode("//ePaymentMsg/Operation/OpData/ActionInfo/TrnxCommon/AmountInfo");
                // Total is formatted with 2 as the second argument and any comma is swapped for a
                // dot, so a value formatted as "12,50" is sent as "12.50".
                string stportData = controlTotal(CCCF.ConvertPrice(this.SalesInformation[0].Total, 2));
                stportData = stportData.Replace(",", ".");
                node.Attributes["Amount"].Value = stportData;
                // The template's Currency value is overwritten with 949 for every sale.
                node.Attributes["Currency"].Value = "949";

                node = requestDoc.SelectSingleNode("//ePaymentMsg/Operation/OpData/ActionInfo/PaymentTypeInfo/InstallmentInfo");
                // A single payment is sent as zero installments: Installment 1 gives "0", 3 gives
                // "3", and any other value is sent as its ToString.
                node.Attributes["NumberOfInstallments"].Value = this.SalesInformation[0].Installment == 1 ? "0" : this.SalesInformation[0].Installment.ToString();


                // PANInfo Doldur
                node = requestDoc.SelectSingleNode("//ePaymentMsg/Operation/OpData/PANInfo");
                node.Attributes["PAN"].Value = this.CreditCardInformation.CardNumber;
                // ExpiryDate is "20" followed by the year and then the month, so ExpireYear "27"
                // and ExpireMonth "04" give "202704".
                node.Attributes["ExpiryDate"].Value = "20" + this.CreditCardInformation.ExpireYear + this.CreditCardInformation.ExpireMonth;
                node.Attributes["CVV2"].Value = this.CreditCardInformation.ControlNumber;
                // BrandID is the same literal for every card, whatever its number.
                node.Attributes["BrandID"].Value = "VISA";
    
                // OuterXml includes the XML declaration from the template and is the exact string
                // placed into the URL.
                strData = requestDoc.OuterXml;

                    #endregion
            }
            catch (Exception ex)
            {                
                 throw ex;
            }

           
            string url = "";
            string resultSTR = "";
            try
            {
            // This encoding turns the reply bytes into text at the end of this block.
            Encoding enc = Encoding.GetEncoding("ISO-8859-9");

            // The address comes from app settings when present, otherwise from the built-in
            // default. It must contain the [DATA] placeholder, or Replace leaves it unchanged and
            // the request goes out without the XML.
            url = System.Configuration.ConfigurationManager.AppSettings["BankAsyaVposUrl"] ?? "https://vps.bankasya.com.tr/iposnet/sposnet.aspx?prmstr=[DATA]";
            // EscapeDataString percent-encodes the whole XML, including the card fields, so angle
            // brackets, quotes and spaces survive inside the query string.
            url = url.Replace("[DATA]", Uri.EscapeDataString(strData));

            // HttpWebRequest.Create defaults to GET, so the request has no body and all data
            // travels in the URL.
            HttpWebRequest wReq = (HttpWebRequest)HttpWebRequest.Create(url);
            // 20000 ms is 20 seconds; on expiry GetResponse throws a WebException, which the
            // general catch rethrows.
            wReq.Timeout = 20000;
            wReq.KeepAlive = false;

            // GetResponse also throws a WebException for HTTP error statuses, so only a success
            // response reaches the read loop.
            WebResponse wResp = wReq.GetResponse();
            Stream stream;
            stream = wResp.GetResponseStream();

            // A fixed 10000-byte buffer holds the whole reply.
            byte[] buf = new byte[10000];
            int pos = 0, size = 1;

            // Reads until Read returns 0, with pos counting the bytes stored. Once pos reaches
            // 10000 the requested count becomes 0, Read returns 0 and the loop stops, so at most
            // 10000 bytes are kept.
            while (size > 0)
            {
                size = stream.Read(buf, pos, 10000 - pos);
                pos += size;
            }
            stream.Close();

            // Only bytes 0 to pos are decoded. CR and LF are stripped before parsing, which also
            // removes them from the raw text later stored in OpResult.Result.
            resultSTR = enc.GetString(buf, 0, pos).Replace("\r", "").Replace("\n", "");

                // Parsing happens inside the try, so an XmlException or a missing HostResponse
                // element is rethrown by the catch below.
                OpResult opr = ConverXmlToOpResult(resultSTR);
                return opr;
                //httpwebrequest'den gelen ogrenilir hatalar
            }
            catch (System.Net.Sockets.SocketException sockethata)
            {
                throw sockethata;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            #endregion
        }


        /// <summary>
        /// LoadXml throws on malformed text. If HostResponse or any of AuthCode, HostRefNo or
        /// ResultCode is absent, the attribute access throws, so only a well-formed reply yields a
        /// result. The method reads SalesInformation[0], so it depends on setSalesInformation
        /// having run.
        /// </summary>
        protected OpResult ConverXmlToOpResult(string resultXml)
        {
            #region try

                string ResultCodeSuccess = "0000";

                XmlDocument resultDoc = new XmlDocument();
                resultDoc.LoadXml(resultXml);

                XmlNode node = null;
                //ödeme mesajı çözümleme
                node = resultDoc.SelectSingleNode("//ePaymentMsg/Operation/OpData/ActionInfo/HostResponse");


                string AuthCode = node.Attributes["AuthCode"].Value;
                string HostRefNo = node.Attributes["HostRefNo"].Value;
                string ResultCode = node.Attributes["ResultCode"].Value;

                OpResult opResult = new OpResult();
                opResult.AuthCode = AuthCode;
                // OrderId echoes the locally stored value, not one taken from the reply.
                opResult.OrderId = this.SalesInformation[0].OrderId;

                // Result keeps the full reply text, with line breaks already removed by DoSale.
                opResult.Result = resultXml;
                // Starts as a failure and is set to true only on the success code, so ErrorCode
                // and ErrorDetail stay unset on success.
                opResult.IsSuccessful = false;

                // Success requires an exact string match with "0000"; "0" or " 0000" count as
                // failures.
                if (ResultCode == ResultCodeSuccess)
                {
                    opResult.IsSuccessful = true;
                }
                else
                {
                    opResult.ErrorCode = ResultCode;
                    // For example, ResultCode "0051" gives the table entry for that key, while
                    // "1234" has no entry and gives the fallback text ending in 1234.
                    string errorDetail = GetErrorHashTable(ResultCode);
                    opResult.ErrorDetail = errorDetail;
                }
                return opResult;

            #endregion
        }

        /// <summary>
        /// Builds a new Hashtable on every call and returns the message for errorCode. Keys are
        /// matched as exact strings, so "51" does not find the "0051" entry. Hashtable.Add throws
        /// ArgumentException on a repeated key, so each added code must be unique or every lookup
        /// fails.
        /// </summary>
        protected string GetErrorHashTable(string errorCode)
        {
            System.Collections.Hashtable h = new System.Collections.Hashtable();
            h.Add("0000", "Başarılı");
            h.Add("0001", "BANKANIZI ARAYIN, Kullanılan Kredi kartının bankası işleme onay vermemektedir.");
            h.Add("0002", "BANKANIZI ARAYIN, Özel durum");
            h.Add("0003", "BANKANIZI ARAYIN, İşyeri numarası tanımsız.");
            h.Add("0004", "KARTA EL KOY, Kart Blokeli");
            h.Add("0005", "RED ONAYLANMADI, Kredi kartının blokeli olması durumunda alınan bir hata mesajıdır.");
            h.Add("0006", "Hata");
            h.Add("0007", "Kart Geri alın, Özel durum");
            h.Add("0008", "Honour with ID");
            h.Add("0009", "Tekrar Deneyin");
            h.Add("0011", "VIP Onayı");
            h.Add("0012", "GEÇERSİZ İŞLEM, Tanımsız işlem yetkisi");
            h.Add("0013", "RED GEÇERSİZ TUTAR, Hatalı tutar.");
            h.Add("0014", "KART NUMARASI HATALI, Hatalı kart girişi");
            h.Add("0015", "Tanımsız Issuer");
            h.Add("0025", "Unable to locate record on file");
            h.Add("0028", "Original is denied");
            h.Add("0029", "Original not found");
            h.Add("0030", "Format error (switch generated)");
            h.Add("0033", "Expired card, pick-uph");
            h.Add("0036", "Restricted card, pick-up");

            h.Add("0038", "HATALI ŞİFRE, Hatalı şifre girişi.");
            h.Add("0039", "HATALI ŞİFRE, Hatalı şifre girişi.");
            h.Add("0040", "HATALI ŞİFRE, Hatalı şifre girişi.");
            h.Add("0041", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0042", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0043", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0044", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0045", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0046", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0047", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0048", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0049", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0050", "HATALI ŞİFRE, Hatalı şifre girişi");
            h.Add("0051", "YETERSİZ BAKİYE , Kart limiti yetersiz.");
            h.Add("0052", "No checking account");
            h.Add("0053", "No savings account");
            h.Add("0054", "VADESİ DOLMUŞ KART , Kartın son kullanma tarihinin geçmiş kart");
            h.Add("0055", "Hatalı PIN");
            h.Add("0057", "İŞLEM TİPİ KARTA KAPALI, Kart tanımsız.");
            h.Add("0058", "KISITLI İŞLEM, Terminal yetkisi yok.");
            h.Add("0061", "BANKANIZI ARAYIN, Kart günlük kullanım sayısı dolmuş.");
            h.Add("0062", "Restricted card");
            h.Add("0063", "Security violation");
            h.Add("0065", "BANKANIZI ARAYIN, Kart aylık kulanım sayısı dolmuş");
            h.Add("0075", "BANKANIZI ARAYIN, Şifre deneme sayısı aşıldı.");
            h.Add("0076", "BANKANIZI ARAYIN, Versiyon hatası, tanınsız versiyon.");
            h.Add("0077", "Decline of Request – No script available");
            h.Add("0078", "Unsafe PIN");
            h.Add("0079", "ARQC failed");
            h.Add("0080", "BATCH HATASI, Batch uyuşmazkılığı");
            h.Add("0081", "BANKANIZI ARAYIN");
            h.Add("0082", "BANKANIZI ARAYIN, CVC2 veya CVV2 kodu yanlış.");
            h.Add("0085", "BANKANIZI ARAYIN, Günsonu batch hatası.");
            h.Add("0089", "BANKANIZI ARAYIN, Eprom Hatası- Seri no uyuşmazlığı.");
            h.Add("0091", "BANKANIZI ARAYIN, Karşı banka yanıt vermiyor.");
            h.Add("0092", "Financial institution unknown for routing");
            h.Add("0093", "KISITLI KART");
            h.Add("0096", "BANKANIZI ARAYIN, Sistem hatası nedeniyle alınır.");
            h.Add("0098", "Duplicate Reversal");
            h.Add("0099", "BANKANIZI ARAYIN, YTL işlemine kapalı.");
            // This key is not four digits and matches only the exact text "-1".
            h.Add("-1", "Could not find free TERMINAL.");
            h.Add("0122", "hadiya");

            h.Add("1001", "Sistem Hatası");
            h.Add("1002", "Veri Tabanı hatası");
            h.Add("1003", "Satış işlemi başlatılamadı");
            h.Add("1004", "Satış işlemi güncellenemedi");
            h.Add("1006", "İlk işlem aranırken hata alındı");
            h.Add("1007", "İlk işlem alınamadı");
            h.Add("1008", "CVV2'yi şifrelerken hata alındı");
            h.Add("1009", "İş yeri daha önce kullandığı bir işlem numarası gönderdi.");
            h.Add("1010", "İşlem iç hata");
            h.Add("1011", "İşlem iç hata");
            h.Add("1012", "ErrorOnSchedulerInsertTask");
            h.Add("1013", "ErrorOnSchedulerDeleteTask");
            h.Add("1014", "ErrorOnSchedulerUpdateTask");
            h.Add("1015", "ErrorOnSchedulerInsertDailyTask");
            h.Add("1016", "ErrorOnSchedulerInsertWeeklyTask");
            h.Add("1017", "ErrorOnSchedulerInsertMonthlyTask");
            h.Add("1018", "ErrorOnSchedulerUpdateDailyTask");
            h.Add("1019", "ErrorOnSchedulerUpdateWeeklyTask");
            h.Add("1020", "ErrorOnSchedulerUpdateMonthlyTask");
            h.Add("1021", "ErrorOnSchedulerCompleteTask");
            h.Add("1022", "ErrorOnSchedulerGetScheduler");
            h.Add("1023", "ErrorOnSchedulerGetSchedulerDaily");
            h.Add("1024", "ErrorOnSchedulerGetSchedulerWeekly");
            h.Add("1025", "ErrorOnSchedulerGetSchedulerMonthly");
            h.Add("1026", "ErrorOnSchedulerUpdateSchedulerLastStartDate");
            h.Add("1027", "ErrorOnScheduler_RearrangeSchedulerTaskList");
            h.Add("1028", "ErrorOnScheduler_GetSchedulerTasksList");
            h.Add("1029", "ErrorInsertTask");
            h.Add("1030", "ErrorDeleteTask");
            h.Add("1031", "ErrorUpdateTask");
            h.Add("1032", "ErrorInsertDailyTask");
            h.Add("1033", "ErrorInsertWeeklyTask");
            h.Add("1034", "ErrorInsertMonthlyTask");
            h.Add("1035", "ErrorUpdateDailyTask");
            h.Add("1036", "ErrorUpdateWeeklyTask");
            h.Add("1037", "ErrorUpdateMonthlyTask");
            h.Add("1038", "ErrorOnControl");
            h.Add("1039", "ErrorOnCompleteControl");
            h.Add("1040", "ErrorOnScheduler_RearrangeSchedulerTasks");
            h.Add("1041", "ErrorOnScheduler_OnAsenkronMethodCall");
            h.Add("1042", "ErrorOnScheduler_CycleAlertValueExceeded");
            h.Add("1043", "İşlem iptal'de hata alındı");
            h.Add("1044", "İşlem iptal iç hata");
            h.Add("1045", "İşlem iptal iç hata");
            h.Add("1046", "Iade işleminde tutar hatalı");
            h.Add("1047", "İşlem tutarı geçersiz.");
            h.Add("1048", "İptal edilecek puan geçersiz.");
            h.Add("1049", "Geçersiz tutar.");
            h.Add("1050", "CVV hatalı");
            h.Add("1051", "Kredi Kartı numarası hatalı");
            h.Add("1052", "Kredi Kartı son kullanma tarihi hatalı");
            h.Add("1053", "İş Yeri numarası hatalı");
            h.Add("1054", "İşlem Numarası hatalı");
            h.Add("1055", "İşlem tipi hatalı");
            h.Add("1056", "Kredi Kartı markası hatalı");
            h.Add("1057", "Gönderilen taksit bilgileri hatalı");
            h.Add("1058", "Gönderilen ek bilgiler hatalı");
            h.Add("1059", "İade veya iptal işleminin tekrar gönderimi.");
            h.Add("1060", "Hatalı Taksit Sayısı");
            h.Add("1061", "İş yeri daha önce kullandığı bir sipariş numarası gönderdi.");

            h.Add("2000", "Veri Tabanı Hatası");
            h.Add("2011", "Uygun Terminal bulunamadı");
            h.Add("2081", "İşlem İptal edilemedi");
            h.Add("2113", "Kullanılabilir Terminal bulunamadı");
            h.Add("2114", "Seçilen terminal şu anda kullanılamaz");
            h.Add("2200", "İş yerinin İşlem için gerekli hakkı yok");
            h.Add("2201", "Ön provizyonu gerçekleştirilmemiş işlem. Lütfen önce ön provizyon işlemi yapınız");
            h.Add("2202", "İşlem iptal edilemez. Batch kapalı.");
            h.Add("2300", "Tanımsız üye iş yeri.");

            h.Add("3000", "Banka hostu tarafından desteklenmeyen mesaj tipi.");
            h.Add("3001", "Host bağlantı/mesaj hatası. Sistem hata loglarını kontrol ediniz.");
            h.Add("3003", "Banka Hostun alınan parametreler yanlış"); 
            h.Add("3004", "Stan oluşturma hatası. Sistem hata loglarını kontrol ediniz. Tekrar deneyiniz");
            h.Add("3005", "Banka Hostunda timeout alındı");

            h.Add("5001", "İş yeri şifresi yanlış");
            h.Add("5002", "İş yeri aktif değil");

            h.Add("6000", "Xml hatası");
            h.Add("6010", "Tutar sayısal değil");
            h.Add("6011", "Para birimi değeri sayısal değil");
            h.Add("6012", "Kart numarası sayısal değil");
            h.Add("6013", "CVV2 değeri sayısal değil");
            h.Add("6014", "Gecersiz son kullanım tarihi");
            h.Add("6015", "Tutar 20000 YTLden büyük");
            h.Add("6016", "İşlem numarasi kabul edilemiyor");
            h.Add("6020", "Para tipi sistemde tanımlı değil");
            h.Add("6021", "Kart tipi sistemde tanımlı değil");
            h.Add("6030", "Kart son kullanım tarihi geçmiş");
            h.Add("6040", "Firma geçerli değil");
            h.Add("6041", "Firma şifresi hatalı");
            h.Add("6042", "Firma meşgul");
            h.Add("6050", "Terminal geçerli değil");
            h.Add("6051", "Terminal meşgul");
            h.Add("6060", "Firma bu işlemi gerçekleştirmek icin yetkili değil");
            h.Add("6061", "Terminal bu işlemi gerçekleştirmek icin yetkili değil");
            h.Add("6062", "Kullanıcı bu işlemi gerçekleştirmek icin yetkili değil");
            h.Add("6070", "Açılmış batch bulunamadı");
            h.Add("6071", "Sıra numarası oluşturulamıyor");
            h.Add("6072", "Otorizasyon isteği veritabanina yazılamıyor");
            h.Add("6073", "Orijinal işlem bilgisi boş");
            h.Add("6074", "Orijinal işlem değiştirilemez");
            h.Add("6075", "Degistirilecek tutar orijinal işlem tutarından büyük");
            h.Add("6076", "Reauth süresi geçmiş");
            h.Add("6077", "Orijinal işlem meşgul");
            h.Add("6078", "Orijinal işlem bulunamadı");
            h.Add("6079", "Orijinal işlem isteği ile değişiklik işlem isteği aynı batch de bulunmuyor");
            h.Add("6080", "Orijinal işlem isteği ile degişiklik işlem isteği aynı türde değil");
            h.Add("6081", "Değisiklik yapılabilecek sure dolmustur");
            h.Add("6082", "Bu işlem numarası ile baska bir Işlem daha once gerceklestirilmistir");
            h.Add("6083", "Aynı işlem numarası ile baska bir işlem daha once batch isteği icin gerçekleştirilmiş");
            h.Add("6084", "Batch için hiç bir açık para tipi bulunmuyor");
            h.Add("6085", "Terminaller icin açılmış batchler bulundu");
            h.Add("6086", "Terminal havuzu yaratılamadı");
            h.Add("6087", "Firma işlemi otorizasyon modülünde veritabanı hatası");
            h.Add("6088", "İşlem isteği veritabanına yazilamadi");
            h.Add("6089", "Orijinal işlemi alırken veritabanında hata oluştu");
            h.Add("6090", "Alışveriş sıra bilgisi veritabanına yazilamadi");
            h.Add("6091", "LI hatası");
            h.Add("6093", "Sorgu kontrolü hatalı dondu");
            h.Add("6094", "Ekleme sorgu işlemi hatalı dondu");
            h.Add("6095", "Sorgu işlemi başarısız");
            h.Add("6096", "Firma değerlendirmesinde veritabanı hatası");
            h.Add("6097", "Terminal kontrol hatası");
            h.Add("6098", "Orijinal işlem bilgisi boş");
            h.Add("6099", "İşlem alanları orijinal işlem ile aynı değil");
            h.Add("6100", "Tutarda birden fazla hane ayracı var");
            h.Add("6101", "Tutar binler ayracını içeremez");
            h.Add("6103", "Geçersiz tutar biçimi");
            h.Add("6104", "Firmaya ait terminal bulunmuyor");
            h.Add("6500", "Kredi Kartı numarası hatalı");
            h.Add("6501", "Kredi Kart CVV2 değeri hatalı");
            h.Add("6502", "Kredi Kartı son kullanma tarihi hatalı");
            h.Add("6503", "Genel iç hata");

            h.Add("7000", "Zorunlu alan eksik");
            h.Add("7001", "Dahili hata");
            h.Add("7002", "Banka Host'undan döndürülen bilgi hatalı");
            h.Add("7011", "Banka Host'undan döndürülen değerler hatalı (DB’DE HOST ILE BAGLANTI KURULAMADI AÇIKLAMASI VAR)");
            h.Add("7012", "Banka Host'undan döndürülen değerler hatalı");
            h.Add("7013", "Banka Host'undan döndürülen değerler hatalı");
            h.Add("7014", "Banka Host'undan döndürülen değerler hatalı");
            h.Add("7015", "Orijinal para kodu ile değişiklik işlemi para kodu farklı");
            h.Add("7016", "Orijinal taksit sayisi ile değişiklik işlemi taksit sayısı farklı");
            h.Add("7019", "Değişiklik işlemi tutari ile orijinal işlem tutari eşit olmak zorundadir");

            h.Add("9000", "İşlem devam ediyor");
            h.Add("9005", "Dahili hata, POS sıra numarası alınamadı");
            h.Add("9006", "XML mesajı olması gerektiğinden büyük");
            h.Add("9997", "Xml cevabı hazırlanamadı");
            h.Add("9998", "Xml isteğinde gerekli parametreler bulunamadı");
            h.Add("9999", "Hatalı XML mesajı (DB’DE SystemError AÇIKLAMASI VAR)");


            // This default is returned when the code has no entry; the code is appended so it
            // still reaches the caller.
            string errMessage = "Bilinemeyen sistem hatası.Hata kodunuz " + errorCode;
            try
            {
                // For a missing key the Hashtable indexer returns null, and calling ToString on
                // null throws NullReferenceException. The empty catch swallows it, so errMessage
                // keeps the default.
                errMessage = h[errorCode].ToString();
            }
            catch (Exception)
            {

            }

            return errMessage;
        }

        /// <summary>
        /// Only commas become dots, and a price with no comma comes back unchanged: "12,50" becomes
        /// "12.50", while "12.50" passes through as is.
        /// </summary>
        private  string controlTotal(string price)
        {
            if (price.Contains(","))
                price = price.Replace(",", ".");

            return price;
        }


        /// <summary>
        /// The body is empty, so calling this stores nothing.
        /// </summary>
        public override void SaveApprovementInformation(OpResult opResult)
        {
        }


        /// <summary>
        /// Encodes the string as ISO-8859-9 before hashing, so the same text in another encoding
        /// may give a different digest. The 20-byte SHA-1 result is returned as 40 lowercase hex
        /// characters.
        /// </summary>
        private  string GetSHA1(string SHA1Data)
        {
            System.Security.Cryptography.SHA1 sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            string HashData = SHA1Data;
            byte[] HashDataBytes = System.Text.Encoding.GetEncoding("ISO-8859-9").GetBytes(HashData);
            byte[] HashValue = sha.ComputeHash(HashDataBytes);
            return GetHexaDecimal(HashValue);
        }

        private  string GetHexaDecimal(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder();
            int len = bytes.Length;

            for (int i = 0; i < len; i++)
            {
                // {0,2:x} pads to width 2 with a space, which Replace turns into 0: byte 10
                // formats as " a" and becomes "0a", and byte 255 gives "ff".
                builder.Append(String.Format("{0,2:x}", bytes[i]).Replace(" ", "0"));
            }

            return builder.ToString();
        }


    }



}
