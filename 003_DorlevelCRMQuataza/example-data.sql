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
