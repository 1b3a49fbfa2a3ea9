-- What a try of the CRM web application needs. The company's account with its SMTP server, the example
-- dealer customer, the head office and the dealer's nodes, the user groups with one user each, and the menu.
-- The tables are created by the application at its start (hbm2ddl); load this file after that, as the
-- application's role (psql -h 127.0.0.1 -U quataza quataza -f example-data.sql). Loading it twice changes nothing.
-- Every user's password is Quataza1 (stored as its SHA-512).

insert into CURRENCY (CURRENCYID, NAME) values (1, 'TL') on conflict do nothing;

insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL) values
    (1, 'Dorlevel Yapı Kimyasalları', '1000', 'Dorlevel', '02120000000', 'info@company.example'),
    (2, 'Örnek Yapı Market', '100001', 'Örnek Bayi', '02121111111', 'bayi@dealer.example')
    on conflict do nothing;

insert into ACCOUNT (ACCOUNTID, NAME, CUSTOMERID, EMAILFORMAILBOX, SMTPHOST, SMTPPORT, SMTPUSER, SMTPSSL) values
    (1, 'Dorlevel', 1, 'crm@company.example', '127.0.0.1', 2525, '', false)
    on conflict do nothing;

insert into NODE (NODEID, NAME, NODEDESC, ACCOUNTID, NODETYPEID, PARENTID, ISEXTERNAL, CUSTOMERID) values
    (1, 'Merkez', 'Genel Müdürlük', 1, 1, null, false, 1),
    (2, 'Örnek Yapı Market', 'Bayi', 1, 3, 1, true, 2)
    on conflict do nothing;

-- The groups that AccessConfigurator.UserGroup names are parties too (PARTYUSER links a user to a group).
insert into PARTY (PARTYID, NAME, USERNAME, ACTIVATIONSTATUS, ACCOUNTID, ISADMIN, ISTECHNICALADMIN, GOOGLEUSER, PERSPECTIVE) values
    (1, 'Bayi', 'Bayi', 0, 1, false, false, false, 0),
    (2, 'Satış Temsilcisi', 'Satış Temsilcisi', 0, 1, false, false, false, 0),
    (3, 'Uygulama Ustası', 'Uygulama Ustası', 0, 1, false, false, false, 0),
    (4, 'Satış Destek', 'Satış Destek', 0, 1, false, false, false, 0),
    (5, 'Müşteri Destek', 'Müşteri Destek', 0, 1, false, false, false, 0),
    (6, 'Pazarlama', 'Pazarlama', 0, 1, false, false, false, 0),
    (7, 'Satış Müdürü', 'Satış Müdürü', 0, 1, false, false, false, 0),
    (8, 'Satış Bölge Müdürü', 'Satış Bölge Müdürü', 0, 1, false, false, false, 0),
    (9, 'Ürün Yöneticisi', 'Ürün Yöneticisi', 0, 1, false, false, false, 0),
    (10, 'Admin', 'Admin', 0, 1, false, false, false, 0)
    on conflict do nothing;

insert into PARTY (PARTYID, NAME, NAMESURNAME, USERNAME, PARTYPASS, ACTIVATIONSTATUS, ACCOUNTID, NODEID, ISADMIN,
                   ISTECHNICALADMIN, GOOGLEUSER, EMAILFORMAILBOX, EXTERNALREF, PERSPECTIVE) values
    (11, 'Bayi Kullanıcısı', 'Bayi Kullanıcısı', 'bayi', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 2, false, false, false, 'bayi@dealer.example', 'B01', 0),
    (12, 'Selim Temsilci', 'Selim Temsilci', 'temsilci', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'temsilci@company.example', 'T01', 0),
    (13, 'Ulaş Usta', 'Ulaş Usta', 'usta', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'usta@company.example', 'U01', 0),
    (14, 'Seda Destek', 'Seda Destek', 'destek', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'destek@company.example', 'S01', 0),
    (15, 'Murat Destek', 'Murat Destek', 'musteridestek', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'musteridestek@company.example', 'M01', 0),
    (16, 'Pelin Pazarlama', 'Pelin Pazarlama', 'pazarlama', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'pazarlama@company.example', 'P01', 0),
    (17, 'Mehmet Müdür', 'Mehmet Müdür', 'mudur', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'mudur@company.example', 'SM01', 0),
    (18, 'Bora Bölge', 'Bora Bölge', 'bolgemudur', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'bolgemudur@company.example', 'BM01', 0),
    (19, 'Ümit Ürün', 'Ümit Ürün', 'urun', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'urun@company.example', 'UY01', 0),
    (20, 'Yönetici', 'Ayşe Yönetici', 'admin', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, true, false, false, 'admin@company.example', 'A01', 0)
    on conflict do nothing;

insert into PARTYUSER (PARTYUSERID, USERID, GROUPID) values
    (1, 11, 1), (2, 12, 2), (3, 13, 3), (4, 14, 4), (5, 15, 5), (6, 16, 6), (7, 17, 7), (8, 18, 8), (9, 19, 9), (10, 20, 10)
    on conflict do nothing;

-- One entry to each area's first page; MENUITEMID is the number of MenuConfigurator.MenuItems.
insert into MENUITEM (MENUITEMID, NAME, MENUORDER, URL) values
    (1, 'Ana Sayfa', 1, '~/Quataza/Home2/Index'),
    (2, 'Projeler', 2, '~/Quataza/Project2/Index'),
    (3, 'Siparişler', 3, '~/Quataza/Order2/Index'),
    (4, 'Satış Hedefleri', 4, '~/Quataza/Target/Index'),
    (5, 'Ziyaretler', 5, '~/Quataza/Visit2/Index'),
    (6, 'Tanıtım Kartları', 6, '~/Quataza/PromoCard2/Index'),
    (7, 'Ürün İadeleri', 7, '~/Quataza/ProductReturn2/Index'),
    (8, 'Ürün İmhaları', 8, '~/Quataza/ProductExtermination2/Index'),
    (9, 'Müşteri Şikayetleri', 9, '~/Quataza/CustomerComplaint2/Index'),
    (10, 'Duyurular', 10, '~/Quataza/Announcement2/Index'),
    (11, 'İstek, Öneri, Görüş', 11, '~/Quataza/WishSuggestOpinion2/Index'),
    (12, 'Müşteri Listeleri', 12, '~/Quataza/Home2/NewContactList'),
    (13, 'Anket', 13, '~/Quataza/Home2/SurveyIndex'),
    (17, 'Raporlar', 17, '~/Quataza/Report2/Index'),
    (18, 'Satış Koşulları ve Fiyatlar', 18, '~/Quataza/Sales2/Index'),
    (19, 'Firma Bilgilerim', 19, '~/Quataza/Company2/Index'),
    (20, 'Kişiler', 20, '~/Quataza/Contact2/Index'),
    (21, 'Ayarlar', 21, '~/Quataza/Setting/Index')
    on conflict do nothing;

-- The dealer sees its own areas; the company's groups see all but the settings; Admin sees everything.
insert into MENUITEMGROUP (MENUITEMGROUPID, GROUPID, MENUITEMID)
    select row_number() over (order by g.PARTYID, m.MENUITEMID), g.PARTYID, m.MENUITEMID
    from PARTY g cross join MENUITEM m
    where g.PARTYID between 1 and 10
      and (g.PARTYID = 10
           or (g.PARTYID = 1 and m.MENUITEMID in (1, 3, 6, 7, 8, 9, 10, 11, 17, 18, 19))
           or (g.PARTYID between 2 and 9 and m.MENUITEMID <> 21))
    on conflict do nothing;

select setval('currency_currencyid_seq', (select max(CURRENCYID) from CURRENCY));
select setval('customer_customerid_seq', (select max(CUSTOMERID) from CUSTOMER));
select setval('account_accountid_seq', (select max(ACCOUNTID) from ACCOUNT));
select setval('node_nodeid_seq', (select max(NODEID) from NODE));
select setval('party_partyid_seq', (select max(PARTYID) from PARTY));
select setval('partyuser_partyuserid_seq', (select max(PARTYUSERID) from PARTYUSER));
select setval('menuitem_menuitemid_seq', (select max(MENUITEMID) from MENUITEM));
select setval('menuitemgroup_menuitemgroupid_seq', (select max(MENUITEMGROUPID) from MENUITEMGROUP));

-- Products, prices, basket and orders -----------------------------------------------------------
-- Three products with their lots and units under three product groups, the pricing conditions of the
-- example dealer (customer code 100001), a construction site it delivers to, a project with its own
-- price, the region's order mail address and the rates of two foreign currencies.
insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL) values
    (100, 'Örnek Şantiye Teslim Noktası', '100101', 'Şantiye', '02122222222', 'santiye@dealer.example')
    on conflict do nothing;

insert into BELRORA_CUSTOMEREXT (CUSTOMERID, SALESOFFICE, SHIPPINGCONDITION, PLASIYER_KODU, KILIT, RESELLERGROUP) values
    (2, 'R01', 'FR', 'T01', false, 'Z001'),
    (100, 'R01', 'FR', 'T01', false, 'Z001')
    on conflict do nothing;

insert into BELRORA_DELIVERYCUSTOMER (ID, CUSTOMERID, DELIVERYCUSTOMERID) values
    (100, 2, 2),
    (101, 2, 100)
    on conflict do nothing;

insert into BELRORA_EMAIL (REGIONCODE, EMAIL, DESCRIPTION) values
    ('R01', 'bolge1@company.example', 'Bölge 1 sipariş')
    on conflict do nothing;

insert into VATRATE (VATRATEID, NAME, RATERATIO) values (100, 'KDV %18', 18) on conflict do nothing;

insert into CURRENCY (CURRENCYID, NAME) values (100, 'EUR'), (101, 'USD') on conflict do nothing;

insert into FXRATE (FXRATEID, RATEDATE, CURRENCYID, BUYINGRATE, SELLINGRATE) values
    (100, current_date - 1, 100, 34.9, 35.1),
    (101, current_date - 1, 101, 32.1, 32.3)
    on conflict do nothing;

insert into BELRORA_PRODUCTGROUP1 (CODE, DESCRIPTION, PRODUCTTYPE) values
    (101, 'Yapıştırıcılar', 'M'),
    (102, 'Yalıtım', 'M')
    on conflict do nothing;

insert into BELRORA_PRODUCTGROUP2 (CODE, DESCRIPTION, GROUPCODEID, PRODUCTTYPE) values
    (111, 'Seramik Yapıştırıcıları', 101, 'M'),
    (112, 'Derz Dolguları', 101, 'M'),
    (121, 'Su Yalıtımı', 102, 'M')
    on conflict do nothing;

insert into BELRORA_PRODUCTGROUP3 (CODE, DESCRIPTION, GROUPCODEID, PRODUCTTYPE, STOCKBEGINCODE, FLAG) values
    (1111, 'Çimento Esaslı Yapıştırıcılar', 111, 'M', '1110', ' '),
    (1121, 'Çimento Esaslı Derzler', 112, 'M', '1120', ' '),
    (1211, 'Sürme Membranlar', 121, 'M', '1210', ' ')
    on conflict do nothing;

insert into PRODUCT (PRODUCTID, NAME, PRODUCTNAME, PRODUCTSHORTNAME, EXTERNALREF, EXPLANATION, DESCRIPTION, VATRATEID, LISTPRICE, CURRENCYID) values
    (101, 'Seramik Yapıştırıcı 25 kg', 'Seramik Yapıştırıcı 25 kg', 'SY25', '1110101', 'Gri, çimento esaslı seramik yapıştırıcısı', 'Torba', 100, 150, 1),
    (102, 'Derz Dolgu Beyaz 5 kg', 'Derz Dolgu Beyaz 5 kg', 'DD5', '1120201', 'Beyaz derz dolgu', 'Kova', 100, 24, 1),
    (103, 'Su Yalıtım Membranı 20 kg', 'Su Yalıtım Membranı 20 kg', 'SYM20', '1210301', 'Çift bileşenli sürme membran', 'Set', 100, 12.5, 100)
    on conflict do nothing;

insert into BELRORA_PRODUCTEXT (PRODUCTID, MATERIALGROUP, MATERIALGROUP2, MATERIALGROUP5, SHIPPINGPOINT, MEASUREMENT, UNITWEIGHT) values
    (101, '11', '111', '1111', '1000', 'TORBA', 25),
    (102, '12', '112', '1121', '1000', 'KOVA', 5),
    (103, '61', '121', '1211', '1000', 'SET', 20)
    on conflict do nothing;

insert into BELRORA_PRODUCTLIST (PRODUCTID, ACCOUNTID, QUAMTITY, PRODUCTSHORTNAME, PRODUCTNAME, EXPLANATION, PRODUCTGROUPID,
                                 PRODUCTGROUPDESC, STATUSID, STATUSDESC, LISTPRICE, RATERATIO, CURRENCYID, CURRENCY, EXTERNALREF,
                                 CURRENCYCODE, MATERIALGROUP, MATERIALGROUP2, MATERIALGROUP5, SHIPPINGPOINT, MEASUREMENT, UNITWEIGHT) values
    (101, 1, 0, 'SY25', 'Seramik Yapıştırıcı 25 kg', 'Gri, çimento esaslı seramik yapıştırıcısı', 1111, 'Çimento Esaslı Yapıştırıcılar', 1, 'Aktif', 150, 18, 1, 'TL', '1110101', 'TL', '11', '111', '1111', '1000', 'TORBA', 25),
    (102, 1, 0, 'DD5', 'Derz Dolgu Beyaz 5 kg', 'Beyaz derz dolgu', 1121, 'Çimento Esaslı Derzler', 1, 'Aktif', 24, 18, 1, 'TL', '1120201', 'TL', '12', '112', '1121', '1000', 'KOVA', 5),
    (103, 1, 0, 'SYM20', 'Su Yalıtım Membranı 20 kg', 'Çift bileşenli sürme membran', 1211, 'Sürme Membranlar', 1, 'Aktif', 12.5, 18, 100, 'EUR', '1210301', 'EUR', '61', '121', '1211', '1000', 'SET', 20)
    on conflict do nothing;

insert into BELRORA_LOT (PRODUCTID, LOT) values (101, 40), (102, 12), (103, 10) on conflict do nothing;

insert into BELRORA_MOSTORDEREDPRODUCTS (PRODUCTID, PARTYID, CUSTOMERID) values (101, 11, 2) on conflict do nothing;

insert into BELRORA_PROJECT (CODE, NAME, PROJECTCODE, BUILDER, RESELLERID, SUBRESELLERID, STATUS, PARTYID, ISETICS) values
    (100, 'Örnek Konut Projesi', 'PRJ100', 'Örnek İnşaat', 2, 100, 1, 12, false)
    on conflict do nothing;

-- ZP61 is the price per OLCU_MIKTARI units: 150 TL a bag, 240 TL for ten buckets, 12.5 EUR a set, 140 TL a bag in
-- the project. ZD61 10 % and ZD65 2 % on everything of the dealer, ZD63 5 % on the grout; ZD67 60 days;
-- ZL62 freight for delivery by the company (FR) from 500 kg.
delete from BELRORA_KOSUL where MUSTERI_KODU = '100001';
insert into BELRORA_KOSUL (KOSUL, MUSTERI_KODU, MALZEME_KODU, TESLIM_MUSTERI_KODU, PROJE_KODU, ETIC, TESLIM_SEKLI, AGIRLIK, TUTAR, PARA_BIRIMI, TURU, OLCU_MIKTARI, VADE_TARIHI) values
    ('ZP61', '100001', '1110101', null, null, null, null, null, 150, 'TL', 0, 1, null),
    ('ZP61', '100001', '1120201', null, null, null, null, null, 240, 'TL', 0, 10, null),
    ('ZP61', '100001', '1210301', null, null, null, null, null, 12.5, 'EUR', 0, 1, null),
    ('ZP61', '100001', '1110101', null, 'PRJ100', null, null, null, 140, 'TL', 0, 1, null),
    ('ZD61', '100001', null, null, null, null, null, null, 10, null, 0, null, null),
    ('ZD63', '100001', '1120201', null, null, null, null, null, 5, null, 0, null, null),
    ('ZD65', '100001', null, null, null, null, null, null, 2, null, 0, null, null),
    ('ZD67', '100001', null, null, null, null, null, null, 60, null, 0, null, null),
    ('ZL62', '100001', null, null, null, null, 'FR', 500, 192, 'TL', 1, null, null);

select setval('customer_customerid_seq', (select max(CUSTOMERID) from CUSTOMER));
select setval('belrora_deliverycustomer_id_seq', (select max(ID) from BELRORA_DELIVERYCUSTOMER));
select setval('vatrate_vatrateid_seq', (select max(VATRATEID) from VATRATE));
select setval('currency_currencyid_seq', (select max(CURRENCYID) from CURRENCY));
select setval('fxrate_fxrateid_seq', (select max(FXRATEID) from FXRATE));
select setval('product_productid_seq', (select max(PRODUCTID) from PRODUCT));
select setval('belrora_project_code_seq', (select max(CODE) from BELRORA_PROJECT));

-- Announcements, promotion material, wishes, contact lists, targets and product-group images ------
-- Promotion card specs by card type (TYPEID = PromoCardTypeEnum: 1 card, 2 numbered card, 3 canvas),
-- the request statuses (STATUSID = StatusPromoCardEnum) and the card types.
insert into BELRORA_PROMOCARDTYPE (TYPEID, TYPEDESC) values
    (1, 'Tanıtım Kartı'), (2, 'Numaralı Kart'), (3, 'Branda'), (4, 'Boyama'), (5, 'Tabela')
    on conflict do nothing;
insert into BELRORA_PROMOCARDSTATUS (STATUSID, STATUSDESC) values
    (1, 'Talep alındı'), (2, 'Gönderildi'), (3, 'Reddedildi'), (4, 'Sipariş oluşturuldu')
    on conflict do nothing;
insert into BELRORA_PROMOCARDSPEC (SPECID, TYPEID, SPECDESC, VISIBLEFORCUSTOMERSUPPORT) values
    (500, 1, 'Seramik yapıştırıcı kartı', true),
    (501, 1, 'Derz dolgu renk kartı', false),
    (502, 2, 'Numaralı renk kartı 50 li', false),
    (503, 3, 'Vinil branda', false),
    (504, 3, 'File branda', false)
    on conflict do nothing;

-- Sales areas (sales offices, the regions' mail addresses) and customer groups, and three customers
-- of the ERP with their sales office and group, from which contact lists are built.
insert into BELRORA_EMAIL (REGIONCODE, EMAIL, DESCRIPTION) values
    ('1010', 'marmara@company.example', 'Marmara Satış Bürosu'),
    ('1020', 'anadolu@company.example', 'Anadolu Satış Bürosu')
    on conflict do nothing;
insert into BELRORA_CUSTOMERGROUP (CODE, NAME) values
    ('01', 'Bayi'), ('02', 'Uygulamacı'), ('03', 'Proje Firması')
    on conflict do nothing;
insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL) values
    (500, 'Marmara Yapı Market', '100500', 'Marmara Yapı', '02165000000', 'marmara@dealer.example'),
    (501, 'Boğaziçi Ustalar', '100501', 'Boğaziçi Ustalar', '02125010000', null),
    (502, 'Başkent İnşaat', '100502', 'Başkent İnşaat', '03125020000', 'baskent@dealer.example')
    on conflict do nothing;
insert into BELRORA_CUSTOMEREXT (CUSTOMERID, CUSTOMERGROUP, SALESOFFICE, KILIT) values
    (500, '01', '1010', false),
    (501, '02', '1010', false),
    (502, '01', '1020', false)
    on conflict do nothing;

-- Product groups of level 3; a group's image goes to the products whose code starts with its
-- STOCKBEGINCODE (four characters).
insert into BELRORA_PRODUCTGROUP3 (CODE, DESCRIPTION, PRODUCTTYPE, STOCKBEGINCODE, FLAG) values
    (500, 'Seramik Yapıştırıcıları', 'M', '5001', 'A'),
    (501, 'Derz Dolguları', 'M', '5002', 'A')
    on conflict do nothing;
insert into PRODUCT (PRODUCTID, NAME, PRODUCTNAME, EXTERNALREF) values
    (500, 'Seramik Yapıştırıcı 25 kg', 'Seramik Yapıştırıcı 25 kg', '500100000001'),
    (501, 'Esnek Seramik Yapıştırıcı 25 kg', 'Esnek Seramik Yapıştırıcı 25 kg', '500100000002'),
    (502, 'Derz Dolgu Beyaz 5 kg', 'Derz Dolgu Beyaz 5 kg', '500200000001')
    on conflict do nothing;

-- Regional and personal targets of the year's periods (M_PERIOD = BELRORA_TargetPeriodEnum: 1 is
-- January-April, 2 May-August, 3 September-December).
insert into BELRORA_NODETARGET (PKID, M_NODE, M_GROUP, M_TONE1, M_AMOUNT1, M_TONE2, M_AMOUNT2, M_TONE3, M_AMOUNT3, M_TONE4, M_AMOUNT4, M_PERIOD, M_YEAR) values
    (500, 'Marmara', 'Seramik Yapıştırıcıları', 120, 240000, 130, 260000, 140, 280000, 150, 300000, 3, 2026),
    (501, 'Marmara', 'Derz Dolguları', 40, 120000, 45, 135000, 50, 150000, 55, 165000, 3, 2026),
    (502, 'Anadolu', 'Seramik Yapıştırıcıları', 80, 160000, 85, 170000, 90, 180000, 95, 190000, 1, 2027)
    on conflict do nothing;
insert into BELRORA_PERSONALTARGET (PKID, M_NODE, PARTY_CODE, PARTYNAME, M_TONE, M_AMOUNT, M_PERIOD, M_YEAR) values
    (500, 'Marmara', 'T01', 'Satış Temsilcisi', 300, 0.6, 3, 2026),
    (501, 'Anadolu', 'T02', 'Anadolu Temsilcisi', 250, 0.5, 1, 2027)
    on conflict do nothing;

select setval('customer_customerid_seq', (select max(CUSTOMERID) from CUSTOMER));
select setval('product_productid_seq', (select max(PRODUCTID) from PRODUCT));
select setval('belrora_nodetarget_pkid_seq', (select max(PKID) from BELRORA_NODETARGET));
select setval('belrora_personaltarget_pkid_seq', (select max(PKID) from BELRORA_PERSONALTARGET));

-- Complaints, product destruction and returns. Products 401-403 with their unit (BELRORA_PRODUCTEXT), which the
-- complaint, destruction and return forms pick from, and a second product manager (the complaint form lists the
-- group Ürün Yöneticisi). Complaint statuses and results are enums; their rows need nothing here.
insert into PRODUCT (PRODUCTID, NAME, PRODUCTNAME, PRODUCTSHORTNAME, EXTERNALREF, DESCRIPTION, CURRENCYID) values
    (401, 'Seramik Yapıştırıcı 25 kg', 'Seramik Yapıştırıcı 25 kg', 'Yapıştırıcı', '40000401', 'Seramik Yapıştırıcı 25 kg', 1),
    (402, 'Derz Dolgu Beyaz 5 kg', 'Derz Dolgu Beyaz 5 kg', 'Derz Dolgu', '40000402', 'Derz Dolgu Beyaz 5 kg', 1),
    (403, 'Su Yalıtım Harcı 20 kg', 'Su Yalıtım Harcı 20 kg', 'Yalıtım Harcı', '40000403', 'Su Yalıtım Harcı 20 kg', 1)
    on conflict do nothing;

insert into BELRORA_PRODUCTEXT (PRODUCTID, MATERIALGROUP, MEASUREMENT, UNITWEIGHT) values
    (401, '10', 'TORBA', 25), (402, '20', 'TORBA', 5), (403, '30', 'KOVA', 20)
    on conflict do nothing;

insert into PARTY (PARTYID, NAME, NAMESURNAME, USERNAME, PARTYPASS, ACTIVATIONSTATUS, ACCOUNTID, NODEID, ISADMIN,
                   ISTECHNICALADMIN, GOOGLEUSER, EMAILFORMAILBOX, EXTERNALREF, PERSPECTIVE) values
    (401, 'Ürün Yöneticisi 2', 'Ülkü Ürün', 'urun2', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'urun2@company.example', 'UY02', 0)
    on conflict do nothing;

insert into PARTYUSER (PARTYUSERID, USERID, GROUPID) values (401, 401, 9) on conflict do nothing;

select setval('product_productid_seq', (select max(PRODUCTID) from PRODUCT));
select setval('party_partyid_seq', (select max(PARTYID) from PARTY));
select setval('partyuser_partyuserid_seq', (select max(PARTYUSERID) from PARTYUSER));

-- Card payments of orders and on account --------------------------------------------------------
-- Two banks with POS settings and installment plans, Akbank through the cc5 component and Garanti
-- through its XML gateway. A bank's id is its number in SaleUtility.BankType (AkBank 3, Garanti 10),
-- which the payment hands to SaleService. The charged total is the amount times INTERESTMULTIPLIER
-- over INTERESTDIVIDER. Then the example dealer's (customer code 100001) orders awaiting payment and
-- open invoices, which a payment on account may pay.
insert into BELRORA_BANK (BANKID, BANKNAME) values
    (3, 'Akbank'),
    (10, 'Garanti Bankası')
    on conflict do nothing;

insert into BELRORA_POSINFO (ID, BANKID, FIRMCODE, FIRMCODE2, USERNAME, PASSWORD, ISDEFAULT, ACTIVE) values
    (200, 3, '700100000', '', 'AKTESTAPI', 'AKBANK01', true, true),
    (201, 10, '7000679', '30691297', 'PROVAUT', '123qweASD', false, true)
    on conflict do nothing;

insert into BELRORA_BANKAGREEMENT (ID, BANKID, INSTALLMENT, BANKADDINSTALLMENT, COMMISSION, CUSTOMERDUE, INTEREST, INTERESTMULTIPLIER, INTERESTDIVIDER) values
    (200, 3, 1, 0, 0, 0, 0, 100, 100),
    (201, 3, 3, 0, 2.5, 30, 4, 104, 100),
    (202, 10, 1, 0, 0, 0, 0, 100, 100),
    (203, 10, 6, 2, 3.5, 60, 8, 108, 100)
    on conflict do nothing;

delete from BELRORA_ODENECEK_SIPARISLER where CARI_KODU = '100001';
insert into BELRORA_ODENECEK_SIPARISLER (CARI_KODU, TARIH, FATIRS_NO, ODEMETARIHI, GENELTOPLAM) values
    ('100001', current_date - 3, 'SIP000201', current_date + 4, 1770.00),
    ('100001', current_date - 1, 'SIP000202', current_date + 6, 2950.50);

delete from BELRORA_YASLANDIRMA where BELGE_NO in ('FTR000201', 'FTR000202');
insert into BELRORA_YASLANDIRMA (CARI_ADI, CARI_KODU, FATURA_TARIHI, ACIKLAMA, VADETARIHI, TUTAR, BANKA, ADAT, BELGE_NO) values
    ('Örnek Yapı Market', '0000100001', to_char(current_date - 40, 'DD.MM.YYYY'), 'Satış faturası', to_char(current_date + 20, 'DD.MM.YYYY'), '4.130,00', '', '0', 'FTR000201'),
    ('Örnek Yapı Market', '0000100001', to_char(current_date - 70, 'DD.MM.YYYY'), 'Satış faturası', to_char(current_date - 10, 'DD.MM.YYYY'), '1.180,00', '', '0', 'FTR000202');

select setval('belrora_bank_bankid_seq', (select max(BANKID) from BELRORA_BANK));
select setval('belrora_posinfo_id_seq', (select max(ID) from BELRORA_POSINFO));
select setval('belrora_bankagreement_id_seq', (select max(ID) from BELRORA_BANKAGREEMENT));
