-- What a try of the CRM web application needs. The company's account with its SMTP server, the example
-- dealer customer, the nodes (the head office, its region Marmara, where the representative and the regional
-- manager sit, and the dealer's node under that region), the user groups with one user each, and the menu.
-- The tables are created by the application at its start (hbm2ddl); load this file after that, as the
-- application's role (psql -h 127.0.0.1 -U quataza quataza -f example-data.sql). Loading it twice changes nothing.
-- Every user's password is Quataza1 (stored as its SHA-512).

insert into CURRENCY (CURRENCYID, NAME) values (1, 'TL') on conflict do nothing;

insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL, ADDRESS1LINE1) values
    (1, 'Dorlevel Yapı Kimyasalları', '1000', 'Dorlevel', '02120000000', 'info@company.example', null),
    (2, 'Örnek Yapı Market', '100001', 'Örnek Bayi', '02121111111', 'bayi@dealer.example', 'Bağdat Caddesi 1, Kadıköy')
    on conflict do nothing;

insert into ACCOUNT (ACCOUNTID, NAME, CUSTOMERID, EMAILFORMAILBOX, SMTPHOST, SMTPPORT, SMTPUSER, SMTPSSL) values
    (1, 'Dorlevel', 1, 'crm@company.example', '127.0.0.1', 2525, '', false)
    on conflict do nothing;

-- Node types: 1 the head office, 3 a region (the regions that the reports list), 4 a dealer. A dealer's node
-- sits under its region.
insert into NODE (NODEID, NAME, NODEDESC, ACCOUNTID, NODETYPEID, PARENTID, ISEXTERNAL, CUSTOMERID) values
    (1, 'Merkez', 'Genel Müdürlük', 1, 1, null, false, 1),
    (3, 'Marmara Bölgesi', 'Bölge', 1, 3, 1, false, null),
    (2, 'Örnek Yapı Market', 'Bayi', 1, 4, 3, true, 2)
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
    (12, 'Selim Temsilci', 'Selim Temsilci', 'temsilci', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 3, false, false, false, 'temsilci@company.example', 'T01', 0),
    (13, 'Ulaş Usta', 'Ulaş Usta', 'usta', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'usta@company.example', 'U01', 0),
    (14, 'Seda Destek', 'Seda Destek', 'destek', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'destek@company.example', 'S01', 0),
    (15, 'Murat Destek', 'Murat Destek', 'musteridestek', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'musteridestek@company.example', 'M01', 0),
    (16, 'Pelin Pazarlama', 'Pelin Pazarlama', 'pazarlama', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'pazarlama@company.example', 'P01', 0),
    (17, 'Mehmet Müdür', 'Mehmet Müdür', 'mudur', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'mudur@company.example', 'SM01', 0),
    (18, 'Bora Bölge', 'Bora Bölge', 'bolgemudur', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 3, false, false, false, 'bolgemudur@company.example', 'BM01', 0),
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

-- Projects and visits. The sub-dealers a contract and a visit name, contacts to add to a project, the kinds of
-- activity a visit is, the reasons a project is lost for, and the visit durations (DURATIONID is the number of
-- VisitDurationResellerCustomerVisitEnum, DURATIONVALUE its minutes; over 120 minutes counts as 180) and visit
-- reasons (REASONID is the number of VisitReasonResellerCustomerVisitEnum). Product groups are the members of
-- BELRORA_ProductGroupEnum and rivals are typed in, so neither needs rows.
insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL) values
    (300, 'Kuzey İnşaat Alt Bayi', '300300', 'Alt Bayi', '02123000000', 'kuzey@dealer.example'),
    (301, 'Güney Yapı Alt Bayi', '300301', 'Alt Bayi', '02123010000', 'guney@dealer.example')
    on conflict do nothing;

insert into CONTACT (CONTACTID, NAME, PHONE) values
    (300, 'Kemal Şantiye Şefi', '05320000300'),
    (301, 'Aylin Mimar', '05320000301')
    on conflict do nothing;

insert into EVENTDEF (EVENTDEFID, NAME) values
    (300, 'Bayi Ziyareti'),
    (301, 'Proje Ziyareti'),
    (302, 'Telefon Görüşmesi')
    on conflict do nothing;

insert into WINLOSEREASON (WINLOSEREASONID, NAME) values
    (300, 'Fiyat yüksek'),
    (301, 'Rakip ürün seçildi'),
    (302, 'Proje ertelendi'),
    (303, 'Teslim süresi uzun')
    on conflict do nothing;

insert into BELRORA_VISITDURATION (DURATIONID, DURATIONVALUE) values
    (1, 10), (2, 20), (3, 30), (4, 40), (5, 50), (6, 60), (7, 70), (8, 80), (9, 90), (10, 100), (11, 110), (12, 120),
    (13, 180)
    on conflict do nothing;

insert into BELRORA_VISITREASON (REASONID, REASONDESC) values
    (1, 'Satış'), (2, 'Ürün tanıtımı'), (3, 'Yeni ürün tanıtımı'), (4, 'Yeni şantiye / proje'), (5, 'Tahsilat'),
    (6, 'Eğitim toplantısı'), (7, 'Teknik problem'), (8, 'Uygulama kontrolü'), (9, 'Diğer')
    on conflict do nothing;

select setval('customer_customerid_seq', (select max(CUSTOMERID) from CUSTOMER));
select setval('contact_contactid_seq', (select max(CONTACTID) from CONTACT));
select setval('eventdef_eventdefid_seq', (select max(EVENTDEFID) from EVENTDEF));
select setval('winlosereason_winlosereasonid_seq', (select max(WINLOSEREASONID) from WINLOSEREASON));

-- Reports (dashboard, ERP report views, company information, regional Excel reports) -----------------------------
-- The example dealer "Örnek Yapı Market" (customer 2, ERP code 100001) is served by the representative temsilci
-- (code T01) and its node 2 sits under the region node 3 (Marmara), the representative's and the regional manager's
-- node, which the rows' node and region values name. A second dealer, "Deneme İnşaat"
-- (customer 600, code 100600, representative T02, region 600), has rows too, so that each user's scoping can be
-- seen dropping them. "Örnek Yapı Market Kadıköy" (customer 601, code 100601) is the dealer's delivery customer.
-- Dates are relative to the day of loading; the ERP's texts keep its formats (amounts '1.234,56', dates 'dd.mm.yyyy').
-- The report tables have no keys, so each insert skips a row already there.

insert into CITY (CITYID, CITY) values (600, 'İstanbul'), (601, 'İzmir') on conflict do nothing;
-- A district of each city: a contract's new delivery address names one.
insert into DISTRICT (DISTRICTID, DISTRICT, CITYID) values (6001, 'Kadıköy', 600), (6011, 'Konak', 601) on conflict do nothing;

insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL, CITYID) values
    (600, 'Deneme İnşaat', '100600', 'Bayi', '02322222222', 'info@deneme.example', 601),
    (601, 'Örnek Yapı Market Kadıköy', '100601', 'Teslim noktası', '02163333333', 'kadikoy@dealer.example', 600)
    on conflict do nothing;
update CUSTOMER set CITYID = 600 where CUSTOMERID = 2 and CITYID is null;

insert into NODE (NODEID, NAME, NODEDESC, ACCOUNTID, NODETYPEID, PARENTID, ISEXTERNAL, CUSTOMERID) values
    (600, 'Ege Bölgesi', 'Bölge', 1, 3, 1, false, null)
    on conflict do nothing;

-- The example dealer's sales office R01 names the region whose addresses get its order mails (BELRORA_EMAIL), and its
-- reseller group Z001 (not Z002) lets the representative pick it as a dealer.
insert into BELRORA_CUSTOMEREXT (CUSTOMERID, PLASIYER_KODU, CARI_ADRES, KILIT, SALESOFFICE, SHIPPINGCONDITION, RESELLERGROUP) values
    (2, 'T01', 'Bağdat Caddesi 1, Kadıköy', false, 'R01', 'FR', 'Z001'),
    (600, 'T02', 'Kordon Boyu 5, Alsancak', false, null, null, null),
    (601, 'T01', 'Moda Caddesi 10, Kadıköy', false, null, null, null)
    on conflict do nothing;

insert into BELRORA_TESLIMCARI (CARI_KOD, TESLIM_CARI)
    select * from (values ('100001', '100601')) v (CARI_KOD, TESLIM_CARI)
    where not exists (select 1 from BELRORA_TESLIMCARI t where t.CARI_KOD = v.CARI_KOD and t.TESLIM_CARI = v.TESLIM_CARI);

insert into BELRORA_COMPANY_INFO (CARI_KOD, CARI_ISIM, CARI_ADRES, IL, CARI_TEL, VERGI_DAIRESI, VERGI_NO)
    select * from (values
        ('100001', 'Örnek Yapı Market', 'Bağdat Caddesi 1, Kadıköy', 'İstanbul', '02121111111', 'Kadıköy', '1111111111'),
        ('100601', 'Örnek Yapı Market Kadıköy', 'Moda Caddesi 10, Kadıköy', 'İstanbul', '02163333333', 'Kadıköy', '1111111111'),
        ('100600', 'Deneme İnşaat', 'Kordon Boyu 5, Alsancak', 'İzmir', '02322222222', 'Alsancak', '2222222222')
    ) v (CARI_KOD, CARI_ISIM, CARI_ADRES, IL, CARI_TEL, VERGI_DAIRESI, VERGI_NO)
    where not exists (select 1 from BELRORA_COMPANY_INFO t where t.CARI_KOD = v.CARI_KOD);

-- Orders. 600001 five days ago and 600002 forty days ago for the example dealer, 600003 for the other dealer.
insert into BELRORA_SIPARIS_OZET (SAS_NO, BELGE_TARIHI, BAYI_KODU, BAYI_ADI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, TOPLAM, PLASIYER_KODU, PARENTID)
    select * from (values
        ('600001', current_date - 5, '100001', 'Örnek Yapı Market', '100601', 'Örnek Yapı Market Kadıköy', '12.500,00', 'T01', 3),
        ('600002', current_date - 40, '100001', 'Örnek Yapı Market', '100001', 'Örnek Yapı Market', '4.200,50', 'T01', 3),
        ('600003', current_date - 3, '100600', 'Deneme İnşaat', '100600', 'Deneme İnşaat', '9.900,00', 'T02', 600)
    ) v (SAS_NO, BELGE_TARIHI, BAYI_KODU, BAYI_ADI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, TOPLAM, PLASIYER_KODU, PARENTID)
    where not exists (select 1 from BELRORA_SIPARIS_OZET t where t.SAS_NO = v.SAS_NO);

insert into BELRORA_SIPARIS_TUMOZET (SAS_NO, MALZEME_ADI)
    select * from (values ('600001', 'Seramik Yapıştırıcısı 25 kg'), ('600002', 'Derz Dolgu 5 kg'), ('600003', 'Seramik Yapıştırıcısı 25 kg')) v (SAS_NO, MALZEME_ADI)
    where not exists (select 1 from BELRORA_SIPARIS_TUMOZET t where t.SAS_NO = v.SAS_NO and t.MALZEME_ADI = v.MALZEME_ADI);

insert into BELRORA_ACIKSIPARISLER (SAS_NO, BELGE_TARIHI, BAYI_KODU, BAYI_ADI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, SIPARIS_MIKTARI, ACIK_MIKTAR, OLCU_BIRIMI, PLASIYER_KODU, PARENTID)
    select * from (values
        ('600001', current_date - 5, '100001', 'Örnek Yapı Market', '100601', 'Örnek Yapı Market Kadıköy', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 400, 150, 'TORBA', 'T01', 3),
        ('600002', current_date - 40, '100001', 'Örnek Yapı Market', '100001', 'Örnek Yapı Market', 'DD05', 'Derz Dolgu 5 kg', 200, 0, 'TORBA', 'T01', 3),
        ('600003', current_date - 3, '100600', 'Deneme İnşaat', '100600', 'Deneme İnşaat', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 300, 300, 'TORBA', 'T02', 600)
    ) v (SAS_NO, BELGE_TARIHI, BAYI_KODU, BAYI_ADI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, SIPARIS_MIKTARI, ACIK_MIKTAR, OLCU_BIRIMI, PLASIYER_KODU, PARENTID)
    where not exists (select 1 from BELRORA_ACIKSIPARISLER t where t.SAS_NO = v.SAS_NO);

insert into BELRORA_BEKLEYEN_SIPARISLER (SAS_NO, BELGE_TARIHI, BAYI_KODU, BAYI_ADI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, TOPLAM, PLASIYER_KODU, PARENTID)
    select * from (values
        ('600011', current_date - 1, '100001', 'Örnek Yapı Market', '100601', 'Örnek Yapı Market Kadıköy', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 100, 'TORBA', '3.000,00', 'T01', 3),
        ('600012', current_date - 20, '100001', 'Örnek Yapı Market', '100001', 'Örnek Yapı Market', 'DD05', 'Derz Dolgu 5 kg', 50, 'TORBA', '750,00', 'T01', 3),
        ('600013', current_date - 2, '100600', 'Deneme İnşaat', '100600', 'Deneme İnşaat', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 80, 'TORBA', '2.400,00', 'T02', 600)
    ) v (SAS_NO, BELGE_TARIHI, BAYI_KODU, BAYI_ADI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, TOPLAM, PLASIYER_KODU, PARENTID)
    where not exists (select 1 from BELRORA_BEKLEYEN_SIPARISLER t where t.SAS_NO = v.SAS_NO);

insert into BELRORA_BUGUN_GIRILEN_SIPARISLER (BAYI_KODU, BAYI_ADI, TOPLAM, SAS_NO, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, PLASIYER_KODU, PARENTID)
    select * from (values
        ('100001', 'Örnek Yapı Market', '1500.00', '600021', '100601', 'Örnek Yapı Market Kadıköy', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 50, 'TORBA', 'T01', 3),
        ('100001', 'Örnek Yapı Market', '500.00', '600022', '100001', 'Örnek Yapı Market', 'DD05', 'Derz Dolgu 5 kg', 40, 'TORBA', 'T01', 3),
        ('100600', 'Deneme İnşaat', '2000.00', '600023', '100600', 'Deneme İnşaat', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 70, 'TORBA', 'T02', 600)
    ) v (BAYI_KODU, BAYI_ADI, TOPLAM, SAS_NO, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, PLASIYER_KODU, PARENTID)
    where not exists (select 1 from BELRORA_BUGUN_GIRILEN_SIPARISLER t where t.SAS_NO = v.SAS_NO);

insert into BELRORA_FATURALASAN_SIPARISLER (BAYI_KODU, BAYI_ADI, TOPLAM, SAS_NO, BELGE_TARIHI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, PLASIYER_KODU, PARENTID)
    select * from (values
        ('100001', 'Örnek Yapı Market', '8000.00', '600031', current_date - 4, '100601', 'Örnek Yapı Market Kadıköy', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 250, 'TORBA', 'T01', 3),
        ('100001', 'Örnek Yapı Market', '1200.00', '600032', current_date - 45, '100001', 'Örnek Yapı Market', 'DD05', 'Derz Dolgu 5 kg', 80, 'TORBA', 'T01', 3),
        ('100600', 'Deneme İnşaat', '6000.00', '600033', current_date - 4, '100600', 'Deneme İnşaat', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 200, 'TORBA', 'T02', 600)
    ) v (BAYI_KODU, BAYI_ADI, TOPLAM, SAS_NO, BELGE_TARIHI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, PLASIYER_KODU, PARENTID)
    where not exists (select 1 from BELRORA_FATURALASAN_SIPARISLER t where t.SAS_NO = v.SAS_NO);

insert into BELRORA_SIPARIS_KALEM (SAS_NO, KALEM, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, NET_TUTAR)
    select * from (values
        ('600001', '10', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 400, 'TORBA', '10.000,00'),
        ('600001', '20', 'DD05', 'Derz Dolgu 5 kg', 100, 'TORBA', '2.500,00'),
        ('600003', '10', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 300, 'TORBA', '9.900,00')
    ) v (SAS_NO, KALEM, MALZEME_KODU, MALZEME_ADI, MIKTAR, OLCU_BIRIMI, NET_TUTAR)
    where not exists (select 1 from BELRORA_SIPARIS_KALEM t where t.SAS_NO = v.SAS_NO and t.KALEM = v.KALEM);

insert into BELRORA_ORDERDETAIL (SASNO, DOCUMENTDATE, SALEDOCUMENT, DELIVERYAREACODE, DELIVERYAREANAME, DELIVERYAREAADDRESS, DELIVERYBLOCK, NETAMOUNT1, KDV, TOTAL, DEALERCODE, ORDEREXPLANATION) values
    ('600001', current_date - 5, '0060000001', '100601', 'Örnek Yapı Market Kadıköy', 'Moda Caddesi 10, Kadıköy', '', 12500, 2500, 15000, '100001', 'Kadıköy şubesine teslim'),
    ('600003', current_date - 3, '0060000003', '100600', 'Deneme İnşaat', 'Kordon Boyu 5, Alsancak', '', 9900, 1980, 11880, '100600', '')
    on conflict do nothing;

-- Dashboard totals, the example dealer's and the other dealer's rows; the node figures are node 3's and node 600's.
insert into BELRORA_TODAYORDERSWITHTONE (BAYI_KODU, TOPLAM, TONE)
    select * from (values ('100001', '2000,00', 2.25), ('100600', '2000,00', 1.75)) v (BAYI_KODU, TOPLAM, TONE)
    where not exists (select 1 from BELRORA_TODAYORDERSWITHTONE t where t.BAYI_KODU = v.BAYI_KODU);
insert into BELRORA_PENDINGORDERSWITHTONE (BAYI_KODU, BELGE_TARIHI, TOPLAM, TONE)
    select * from (values ('100001', current_date, '3750,00', 3.5), ('100600', current_date, '2400,00', 2)) v (BAYI_KODU, BELGE_TARIHI, TOPLAM, TONE)
    where not exists (select 1 from BELRORA_PENDINGORDERSWITHTONE t where t.BAYI_KODU = v.BAYI_KODU);
insert into BELRORA_INVOICEDORDERSWITHTONE (BAYI_KODU, BELGE_TARIHI, TOPLAM, TONE)
    select * from (values ('100001', current_date, '8000,00', 6.25), ('100600', current_date, '6000,00', 5)) v (BAYI_KODU, BELGE_TARIHI, TOPLAM, TONE)
    where not exists (select 1 from BELRORA_INVOICEDORDERSWITHTONE t where t.BAYI_KODU = v.BAYI_KODU);
insert into BELRORA_MONTHLY_REGIONAL_SALE (NODEID, AMOUNT, TONE)
    select * from (values (3, 60000, 50), (600, 40000, 30)) v (NODEID, AMOUNT, TONE)
    where not exists (select 1 from BELRORA_MONTHLY_REGIONAL_SALE t where t.NODEID = v.NODEID);
insert into BELRORA_PERSONELACTUALTARGET (NODEID, AMOUNT, TONE)
    select * from (values (3, 45000, 40), (600, 10000, 8)) v (NODEID, AMOUNT, TONE)
    where not exists (select 1 from BELRORA_PERSONELACTUALTARGET t where t.NODEID = v.NODEID);
insert into BELRORA_PERIODICNODETARGET (NODEID, AMOUNT, TONE)
    select * from (values (3, 180000, 150), (600, 120000, 90)) v (NODEID, AMOUNT, TONE)
    where not exists (select 1 from BELRORA_PERIODICNODETARGET t where t.NODEID = v.NODEID);
insert into BELRORA_PERIODICACTUALPERSONELTARGET (NODEID, AMOUNT, TONE)
    select * from (values (3, 90000, 60), (600, 30000, 20)) v (NODEID, AMOUNT, TONE)
    where not exists (select 1 from BELRORA_PERIODICACTUALPERSONELTARGET t where t.NODEID = v.NODEID);
insert into BELRORA_PERSONALSALETARGET (PARTYCODE, YEAR, AMOUNT, TONE)
    select * from (values ('T01', CAST(extract(year from current_date) AS integer), '500,5', '400'), ('T02', CAST(extract(year from current_date) AS integer), '300', '200')) v (PARTYCODE, YEAR, AMOUNT, TONE)
    where not exists (select 1 from BELRORA_PERSONALSALETARGET t where t.PARTYCODE = v.PARTYCODE and t.YEAR = v.YEAR);
insert into BELRORA_RAPOR_SAPFATURA (BAYI_KODU, YARATMA_TARIHI, NET_DEGER, FATURALANAN_MIKTAR)
    select * from (values
        ('100001', to_char(current_date - 4, 'MM.DD.YYYY'), '125.000,00', '100.000'),
        ('100001', to_char(current_date - 4, 'MM.DD.YYYY'), '-25.000,00', '20.000'),
        ('100600', to_char(current_date - 4, 'MM.DD.YYYY'), '70.000,00', '50.000')
    ) v (BAYI_KODU, YARATMA_TARIHI, NET_DEGER, FATURALANAN_MIKTAR)
    where not exists (select 1 from BELRORA_RAPOR_SAPFATURA t where t.BAYI_KODU = v.BAYI_KODU and t.NET_DEGER = v.NET_DEGER);

-- Invoices, ageing (open invoices) and banks.
insert into BELRORA_ODEMEKOSUL (ANAHTAR, VADE)
    select * from (values ('Z060', 60)) v (ANAHTAR, VADE) where not exists (select 1 from BELRORA_ODEMEKOSUL t where t.ANAHTAR = v.ANAHTAR);
insert into BELRORA_FATURADETAY (BAYI_ADI, BAYI_KODU, YARATMA_TARIHI, FATURA_BELGESI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, GENEL_TOPLAM, SABIT_VADE, ODEME_KOSULU, VADE_TARIHI, MALZEME_ADI)
    select * from (values
        ('Örnek Yapı Market', '100001', current_date - 4, '0090600001', '100601', 'Örnek Yapı Market Kadıköy', '9.440,00', '00.00.0000', 'Z060', '5', 'Seramik Yapıştırıcısı 25 kg'),
        ('Örnek Yapı Market', '100001', current_date - 45, '0090600002', '100001', 'Örnek Yapı Market', '1.416,00', to_char(current_date + 15, 'DD.MM.YYYY'), 'Z060', '0', 'Derz Dolgu 5 kg'),
        ('Deneme İnşaat', '100600', current_date - 4, '0090600003', '100600', 'Deneme İnşaat', '7.080,00', '00.00.0000', 'Z060', '0', 'Seramik Yapıştırıcısı 25 kg')
    ) v (BAYI_ADI, BAYI_KODU, YARATMA_TARIHI, FATURA_BELGESI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, GENEL_TOPLAM, SABIT_VADE, ODEME_KOSULU, VADE_TARIHI, MALZEME_ADI)
    where not exists (select 1 from BELRORA_FATURADETAY t where t.FATURA_BELGESI = v.FATURA_BELGESI);
insert into BELRORA_FATURA_DETAYBILGILERI (FATURA_BELGESI, BAYI_KODU, KALEM, MALZEME_KODU, MALZEME_ADI, FATURALANAN_MIKTAR, OLCU_BIRIMI, NET_TUTAR)
    select * from (values
        ('0090600001', '100001', '10', 'SY25', 'Seramik Yapıştırıcısı 25 kg', '250', 'TORBA', '8.000,00'),
        ('0090600003', '100600', '10', 'SY25', 'Seramik Yapıştırıcısı 25 kg', '200', 'TORBA', '6.000,00')
    ) v (FATURA_BELGESI, BAYI_KODU, KALEM, MALZEME_KODU, MALZEME_ADI, FATURALANAN_MIKTAR, OLCU_BIRIMI, NET_TUTAR)
    where not exists (select 1 from BELRORA_FATURA_DETAYBILGILERI t where t.FATURA_BELGESI = v.FATURA_BELGESI and t.KALEM = v.KALEM);
insert into BELRORA_INVOICEDETAIL (INVOICEDOCUMENT, CREATIONDATE, DEALERCODE, DEALERNAME, DELIVERYCODE, DELIVERYNAME, SALEDOCUMENT, SASNO, SHIPPINGDATE, PAYMENTCONDITIONS, EXPIRYDATE, FIXEDEXPIRY, NETAMOUNT1, KDV, TOTALAMOUNT, INVOICETYPE) values
    ('0090600001', current_date - 4, '100001', 'Örnek Yapı Market', '100601', 'Örnek Yapı Market Kadıköy', '0060000001', '600001', current_date - 4, '60 gün', to_char(current_date + 61, 'DD.MM.YYYY'), '00.00.0000', '8.000,00', '1.440,00', '9.440,00', 'ZBFR'),
    ('0090600003', current_date - 4, '100600', 'Deneme İnşaat', '100600', 'Deneme İnşaat', '0060000003', '600003', current_date - 4, '60 gün', to_char(current_date + 56, 'DD.MM.YYYY'), '00.00.0000', '6.000,00', '1.080,00', '7.080,00', 'ZBFR')
    on conflict do nothing;
insert into BELRORA_BANKALAR (KOD, BANKA_ADI)
    select * from (values ('B01', 'Örnek Bankası')) v (KOD, BANKA_ADI) where not exists (select 1 from BELRORA_BANKALAR t where t.KOD = v.KOD);
insert into BELRORA_YASLANDIRMA (CARI_ADI, CARI_KODU, FATURA_TARIHI, ACIKLAMA, VADETARIHI, TUTAR, BANKA, ADAT)
    select * from (values
        ('Örnek Yapı Market', '0000100001', to_char(current_date - 4, 'DD.MM.YYYY'), 'Fatura 0090600001', to_char(current_date + 61, 'DD.MM.YYYY'), '9.440,00', 'B01', '566.400,00'),
        ('Örnek Yapı Market', '0000100001', to_char(current_date - 45, 'DD.MM.YYYY'), 'Fatura 0090600002', to_char(current_date + 15, 'DD.MM.YYYY'), '1.416,00', 'B01', '21.240,00'),
        ('Deneme İnşaat', '0000100600', to_char(current_date - 4, 'DD.MM.YYYY'), 'Fatura 0090600003', to_char(current_date + 56, 'DD.MM.YYYY'), '7.080,00', 'B01', '396.480,00')
    ) v (CARI_ADI, CARI_KODU, FATURA_TARIHI, ACIKLAMA, VADETARIHI, TUTAR, BANKA, ADAT)
    where not exists (select 1 from BELRORA_YASLANDIRMA t where t.ACIKLAMA = v.ACIKLAMA);
insert into BELRORA_INVOICETOTAL (PARENTID, TUTAR)
    select * from (values (3, '10.856,00'), (600, '7.080,00')) v (PARENTID, TUTAR)
    where not exists (select 1 from BELRORA_INVOICETOTAL t where t.PARENTID = v.PARENTID);
insert into BELRORA_RAPOR_GUNCELLEME (RAPOR_TABLO_ADI, GUNCELLEME_TARIHI)
    select * from (values ('BELRORA_YASLANDIRMA', CAST(current_date AS timestamp))) v (RAPOR_TABLO_ADI, GUNCELLEME_TARIHI)
    where not exists (select 1 from BELRORA_RAPOR_GUNCELLEME t where t.RAPOR_TABLO_ADI = v.RAPOR_TABLO_ADI);

-- Cheques, risk, account transactions, BA-BS and the account reconciliation of last month's end.
insert into BELRORA_CEKSENET (ID_COSTOMER, CUSTOMER_NAME, DOCUMENT_TYPE, DOCUMENT_NO, DUE_DATE, AMOUNT)
    select * from (values
        ('100001', 'Örnek Yapı Market', 'Çek', 'C600001', to_char(current_date + 30, 'DD.MM.YYYY'), '5.000,00'),
        ('100001', 'Örnek Yapı Market', 'Senet', 'S600002', to_char(current_date + 60, 'DD.MM.YYYY'), '2.500,00'),
        ('100600', 'Deneme İnşaat', 'Çek', 'C600003', to_char(current_date + 45, 'DD.MM.YYYY'), '4.000,00')
    ) v (ID_COSTOMER, CUSTOMER_NAME, DOCUMENT_TYPE, DOCUMENT_NO, DUE_DATE, AMOUNT)
    where not exists (select 1 from BELRORA_CEKSENET t where t.DOCUMENT_NO = v.DOCUMENT_NO);
insert into BELRORA_RAPOR_RISK_ZF075 (CARI_KOD, CARI_ISIM, TOPLAM_RISK, KULLANILABILIRLIK, KENDI_CEKI, CIROLU_CEKI, ACIK_HESABI, TEMINATLAR, ODEME_TUTARI)
    select * from (values
        ('100001', 'Örnek Yapı Market', '18.356,00', '50.000,00', '5.000,00', '2.500,00', '10.856,00', '20.000,00', '3.750,00'),
        ('100600', 'Deneme İnşaat', '11.080,00', '30.000,00', '4.000,00', '0,00', '7.080,00', '10.000,00', '2.400,00')
    ) v (CARI_KOD, CARI_ISIM, TOPLAM_RISK, KULLANILABILIRLIK, KENDI_CEKI, CIROLU_CEKI, ACIK_HESABI, TEMINATLAR, ODEME_TUTARI)
    where not exists (select 1 from BELRORA_RAPOR_RISK_ZF075 t where t.CARI_KOD = v.CARI_KOD);
insert into BELRORA_RAPOR_CARI_HAREKET (CARI_KOD, TARIHI, BELGE_NO, ACIKLAMA, BORC, ALACAK, BAKIYE)
    select * from (values
        ('100001', to_char(current_date - 45, 'DD.MM.YYYY'), '0090600002', 'Fatura', '1.416,00', '0,00', '1.416,00'),
        ('100001', to_char(current_date - 4, 'DD.MM.YYYY'), '0090600001', 'Fatura', '9.440,00', '0,00', '10.856,00'),
        ('100600', to_char(current_date - 4, 'DD.MM.YYYY'), '0090600003', 'Fatura', '7.080,00', '0,00', '7.080,00')
    ) v (CARI_KOD, TARIHI, BELGE_NO, ACIKLAMA, BORC, ALACAK, BAKIYE)
    where not exists (select 1 from BELRORA_RAPOR_CARI_HAREKET t where t.BELGE_NO = v.BELGE_NO);
insert into BELRORA_AYLIKBA (CARI_KODU, CARI_ADI, DONEM, BELGE_SAYISI, TUTAR)
    select * from (values
        ('100001', 'Örnek Yapı Market', to_char(current_date - 40, 'YYYY-MM'), 1, '1.416,00'),
        ('100600', 'Deneme İnşaat', to_char(current_date - 40, 'YYYY-MM'), 2, '14.160,00')
    ) v (CARI_KODU, CARI_ADI, DONEM, BELGE_SAYISI, TUTAR)
    where not exists (select 1 from BELRORA_AYLIKBA t where t.CARI_KODU = v.CARI_KODU and t.DONEM = v.DONEM);
insert into BELRORA_RAPOR_CARIHAREKET_ZF067 (TARIHI, CARI_KOD)
    select * from (values (to_char(date_trunc('month', current_date) - interval '1 day', 'DD.MM.YYYY'), '100001')) v (TARIHI, CARI_KOD)
    where not exists (select 1 from BELRORA_RAPOR_CARIHAREKET_ZF067 t where t.TARIHI = v.TARIHI and t.CARI_KOD = v.CARI_KOD);
insert into BELRORA_CARIMUTABAKAT (TARIHI, CARI_KOD, MUSTERI_ADI, BORC_BAKIYE, ALACAK_BAKIYE, CARI_ADRES, SEHIRADI, FAX)
    select * from (values (to_char(date_trunc('month', current_date) - interval '1 day', 'DD.MM.YYYY'), '100001', 'Örnek Yapı Market', 1416, 0, 'Bağdat Caddesi 1, Kadıköy', 'İstanbul', '02121111112')) v (TARIHI, CARI_KOD, MUSTERI_ADI, BORC_BAKIYE, ALACAK_BAKIYE, CARI_ADRES, SEHIRADI, FAX)
    where not exists (select 1 from BELRORA_CARIMUTABAKAT t where t.TARIHI = v.TARIHI and t.CARI_KOD = v.CARI_KOD);

-- Turnover comparison, campaigns and bonuses.
insert into BELRORA_RAPOR_KARSILASTIRMA (CARI_KOD, CARI_ISIM, KUMULE_GECEN_YIL_AB, KUMULE_BU_YIL_AB, KUMULE_GECEN_YIL_C, KUMULE_BU_YIL_C, KUMULE_GECEN_YIL_D, KUMULE_BU_YIL_D, KUMULE_GECEN_YIL_E, KUMULE_BU_YIL_E, KUMULE_GECEN_YIL_F, KUMULE_BU_YIL_F, GECEN_YIL_TOPLAM, BU_YIL_TOPLAM)
    select * from (values
        ('100001', 'Örnek Yapı Market', 100000, 120000, 50000, 45000, 0, 10000, 20000, 20000, 5000, 6000, 175000, 201000),
        ('100600', 'Deneme İnşaat', 80000, 60000, 30000, 30000, 0, 0, 10000, 12000, 0, 0, 120000, 102000)
    ) v (CARI_KOD, CARI_ISIM, KUMULE_GECEN_YIL_AB, KUMULE_BU_YIL_AB, KUMULE_GECEN_YIL_C, KUMULE_BU_YIL_C, KUMULE_GECEN_YIL_D, KUMULE_BU_YIL_D, KUMULE_GECEN_YIL_E, KUMULE_BU_YIL_E, KUMULE_GECEN_YIL_F, KUMULE_BU_YIL_F, GECEN_YIL_TOPLAM, BU_YIL_TOPLAM)
    where not exists (select 1 from BELRORA_RAPOR_KARSILASTIRMA t where t.CARI_KOD = v.CARI_KOD);
insert into BELRORA_RAPOR_KAMPANYALAR (BAYI_KOD, BAYI_ADI, KAMPANYA_ADI, BASLANGIC_TARIHI, BITIS_TARIHI, HEDEF, GERCEKLESEN)
    select * from (values
        ('100001', 'Örnek Yapı Market', 'Bahar Kampanyası', to_char(current_date - 30, 'DD.MM.YYYY'), to_char(current_date + 30, 'DD.MM.YYYY'), '50.000,00', '32.500,00'),
        ('100600', 'Deneme İnşaat', 'Bahar Kampanyası', to_char(current_date - 30, 'DD.MM.YYYY'), to_char(current_date + 30, 'DD.MM.YYYY'), '40.000,00', '12.000,00')
    ) v (BAYI_KOD, BAYI_ADI, KAMPANYA_ADI, BASLANGIC_TARIHI, BITIS_TARIHI, HEDEF, GERCEKLESEN)
    where not exists (select 1 from BELRORA_RAPOR_KAMPANYALAR t where t.BAYI_KOD = v.BAYI_KOD and t.KAMPANYA_ADI = v.KAMPANYA_ADI);
insert into BELRORA_RAPOR_PRIM1 (KOD, FIRMAADI, SOZLESMENO, DONEM, HEDEF, GERCEKLESEN, PRIM_TUTARI)
    select * from (values
        ('100001', 'Örnek Yapı Market', 'PS600001', '1. Çeyrek', '150.000,00', '120.000,00', '2.400,00'),
        ('100600', 'Deneme İnşaat', 'PS600002', '1. Çeyrek', '100.000,00', '60.000,00', '0,00')
    ) v (KOD, FIRMAADI, SOZLESMENO, DONEM, HEDEF, GERCEKLESEN, PRIM_TUTARI)
    where not exists (select 1 from BELRORA_RAPOR_PRIM1 t where t.SOZLESMENO = v.SOZLESMENO);
insert into BELRORA_RAPOR_PRIM2 (KOD, FIRMAADI, SOZLESMENO, DONEM, HEDEF, GERCEKLESEN, PRIM_TUTARI)
    select * from (values
        ('100001', 'Örnek Yapı Market', 'PS600001', 'Yıllık', '600.000,00', '201.000,00', '0,00'),
        ('100600', 'Deneme İnşaat', 'PS600002', 'Yıllık', '400.000,00', '102.000,00', '0,00')
    ) v (KOD, FIRMAADI, SOZLESMENO, DONEM, HEDEF, GERCEKLESEN, PRIM_TUTARI)
    where not exists (select 1 from BELRORA_RAPOR_PRIM2 t where t.SOZLESMENO = v.SOZLESMENO);

-- Card payments through the bank POS: the answers (GET rows) of the POS log that the payment monitoring lists, for
-- Akbank (3). The portal's own payments add theirs.
insert into BELRORA_POSLOG (OPERATIONID, BANKID, CUSTOMERCODE, BANKORDERID, CREDITCARD, CARDOWNER, PRICE, CALCULATEDPRICE, INSTALLMENT, BANKRATE, BANKRESPONSE, ISPAID, PACKET, OPERATIONDATE)
    select * from (values
        ('OP600001', 3, '100001', 'BO600001', '4555 *** 1234', 'Ali Bayi', 5000.00, 5150.00, 3, 0, 'Onaylandı', true, 'GET', CAST(current_date - 2 AS timestamp)),
        ('OP600002', 3, '100001', 'BO600002', '4555 *** 1234', 'Ali Bayi', 1200.00, 1200.00, 1, 0, 'Yetersiz bakiye', false, 'GET', CAST(current_date - 20 AS timestamp)),
        ('OP600003', 3, '100600', 'BO600003', '5400 *** 5678', 'Deniz Deneme', 3000.00, 3000.00, 1, 0, 'Onaylandı', true, 'GET', CAST(current_date - 2 AS timestamp))
    ) v (OPERATIONID, BANKID, CUSTOMERCODE, BANKORDERID, CREDITCARD, CARDOWNER, PRICE, CALCULATEDPRICE, INSTALLMENT, BANKRATE, BANKRESPONSE, ISPAID, PACKET, OPERATIONDATE)
    where not exists (select 1 from BELRORA_POSLOG t where t.BANKORDERID = v.BANKORDERID and t.PACKET = v.PACKET);

-- The regional manager bolgemudur (18) sees the projects and visits of his representative temsilci (12).
insert into ALLOWEDPARTIES (OWNERID, PARTYID) values (18, 12) on conflict do nothing;

-- Contracts and visits, two of the representative's, one of the installer's or the marketing user's each, which
-- the reports read through the views BELRORA_SOZLESME and BELRORA_VISITS. A contract's type is its master project's.
-- The master projects keep low numbers: their contacts and rivals share one table with the project requests', by number.
insert into BELRORA_PROJECTMASTER (CODE, NAME, PARTYID, PROJECTTYPE, STATUS, RESELLERID) values
    (1, 'Kadıköy Konutları', 12, 1, 1, 2),
    (2, 'Moda Ofis Binası', 12, 1, 3, 2),
    (3, 'Alsancak AVM', 16, 2, 1, 600)
    on conflict do nothing;
insert into BELRORA_PROJECT (CODE, NAME, RESELLERID, SUBRESELLERID, MASTERPROJECTID, STATUS, STARTDATE, ENDDATE, PARTYID, ISETICS) values
    (700, 'Kadıköy Konutları', 2, 601, 1, 1, current_date - 60, current_date + 120, 12, false),
    (701, 'Moda Ofis Binası', 2, null, 2, 2, current_date - 200, current_date - 10, 12, false),
    (702, 'Alsancak AVM', 600, null, 3, 1, current_date - 30, current_date + 60, 16, false)
    on conflict do nothing;
insert into EVENT (EVENTID, EVENTDEFID, CUSTOMERID, PARTYID, STARTDATETIME, ENDDATETIME, EVENTSTATUS, EXPLANATION, DESCRIPTION) values
    (700, 300, 2, 12, current_date - 3, current_date - 3, 1, 'Örnek Yapı Market ziyareti', 'Bayi ziyareti'),
    (701, 300, 2, 12, current_date - 30, current_date - 30, 1, 'Kadıköy şubesi ürün tanıtımı', 'Ürün tanıtımı'),
    (702, 301, 2, 13, current_date - 2, current_date - 2, 1, 'Uygulama desteği', 'Uygulama'),
    (703, 300, 600, 17, current_date - 1, current_date - 1, 1, 'Deneme İnşaat ziyareti', 'Bayi ziyareti')
    on conflict do nothing;
insert into BELRORA_EVENTEXT (EVENTID, SUBRESELLERID, VISITREASON, VISITDURATION, INSERTUSERID, INSERTDATE) values
    (700, null, 1, 6, 12, current_date - 3),
    (701, 601, 2, 6, 12, current_date - 30),
    (702, null, 1, 6, 13, current_date - 2),
    (703, null, 1, 6, 17, current_date - 1)
    on conflict do nothing;
select setval('belrora_projectmaster_code_seq', (select max(CODE) from BELRORA_PROJECTMASTER));
select setval('event_eventid_seq', (select max(EVENTID) from EVENT));

-- Waybills of order 600001 and 600003.
insert into BELRORA_RAPOR_IRSALIYE_SEVK (BAYI_ADI, BAYI_KODU, IRSALIYE_NO, TESLIMAT_NO, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, FIILI_MH_TARIHI, TOPLAM_AGIRLIK, TESLIMAT_MIKTARI, MALZEME_KODU, MALZEME_ADI, OLCU_BIRIMI, SAS_NO, ACIKLAMA)
    select * from (values
        ('Örnek Yapı Market', '100001', 'A600001', '0080600001', '100601', 'Örnek Yapı Market Kadıköy', to_char(current_date - 4, 'DD.MM.YYYY'), 6.25, 250, 'SY25', 'Seramik Yapıştırıcısı 25 kg', 'TORBA', '600001', 'Teslim edildi'),
        ('Örnek Yapı Market', '100001', 'A600002', '0080600002', '100001', 'Örnek Yapı Market', to_char(current_date - 44, 'DD.MM.YYYY'), 0.40, 80, 'DD05', 'Derz Dolgu 5 kg', 'TORBA', '600002', 'Teslim edildi'),
        ('Deneme İnşaat', '100600', 'A600003', '0080600003', '100600', 'Deneme İnşaat', to_char(current_date - 4, 'DD.MM.YYYY'), 5.00, 200, 'SY25', 'Seramik Yapıştırıcısı 25 kg', 'TORBA', '600003', 'Yolda')
    ) v (BAYI_ADI, BAYI_KODU, IRSALIYE_NO, TESLIMAT_NO, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, FIILI_MH_TARIHI, TOPLAM_AGIRLIK, TESLIMAT_MIKTARI, MALZEME_KODU, MALZEME_ADI, OLCU_BIRIMI, SAS_NO, ACIKLAMA)
    where not exists (select 1 from BELRORA_RAPOR_IRSALIYE_SEVK t where t.TESLIMAT_NO = v.TESLIMAT_NO);
insert into BELRORA_IRSALIYE_DETAY (TESLIMAT_NO, BAYI_KODU, IRSALIYE_NO, MALZEME_KODU, MALZEME_ADI, TESLIMAT_MIKTARI, OLCU_BIRIMI, SAS_NO)
    select * from (values
        ('0080600001', '100001', 'A600001', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 250, 'TORBA', '600001'),
        ('0080600003', '100600', 'A600003', 'SY25', 'Seramik Yapıştırıcısı 25 kg', 200, 'TORBA', '600003')
    ) v (TESLIMAT_NO, BAYI_KODU, IRSALIYE_NO, MALZEME_KODU, MALZEME_ADI, TESLIMAT_MIKTARI, OLCU_BIRIMI, SAS_NO)
    where not exists (select 1 from BELRORA_IRSALIYE_DETAY t where t.TESLIMAT_NO = v.TESLIMAT_NO);
insert into BELRORA_WAYBILLDETAIL (DELIVERYNO, WAYBILLNO, DELIVERYAREACODE, DELIVERYAREANAME, SHIPPINGADDRESS, DATEFIILI, TOTALWEIGHT, SASNO, INVOICE, DEALERCODE) values
    ('0080600001', 'A600001', '100601', 'Örnek Yapı Market Kadıköy', 'Moda Caddesi 10, Kadıköy', to_char(current_date - 4, 'DD.MM.YYYY'), '6,250', '600001', '0090600001', '100001'),
    ('0080600003', 'A600003', '100600', 'Deneme İnşaat', 'Kordon Boyu 5, Alsancak', to_char(current_date - 4, 'DD.MM.YYYY'), '5,000', '600003', '0090600003', '100600')
    on conflict do nothing;
insert into BELRORA_NAKLIYEBILGILERI (TESLIMAT_NO, NAKLIYECI, PLAKA, SOFOR, SOFOR_TELEFON, CIKIS_TARIHI) values
    ('0080600001', 'Örnek Nakliyat', '34 ABC 123', 'Kemal Şoför', '05321111111', to_char(current_date - 4, 'DD.MM.YYYY')),
    ('0080600003', 'Ege Nakliyat', '35 DEF 456', 'Hasan Şoför', '05322222222', to_char(current_date - 4, 'DD.MM.YYYY'))
    on conflict do nothing;

select setval('city_cityid_seq', (select max(CITYID) from CITY));
select setval('district_districtid_seq', (select max(DISTRICTID) from DISTRICT));
select setval('customer_customerid_seq', (select max(CUSTOMERID) from CUSTOMER));
select setval('node_nodeid_seq', (select max(NODEID) from NODE));

-- Products, prices, basket and orders -----------------------------------------------------------
-- Three products with their lots and units under three product groups, the pricing conditions of the
-- example dealer (customer code 100001), a construction site it delivers to, a project with its own
-- price, the region's order mail address and the rates of two foreign currencies.
insert into CUSTOMER (CUSTOMERID, CUSTOMERNAME, EXTERNALREF, DESCRIPTION, PHONE, EMAIL) values
    (100, 'Örnek Şantiye Teslim Noktası', '100101', 'Şantiye', '02122222222', 'santiye@dealer.example')
    on conflict do nothing;

insert into BELRORA_CUSTOMEREXT (CUSTOMERID, SALESOFFICE, SHIPPINGCONDITION, PLASIYER_KODU, KILIT, RESELLERGROUP) values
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
    (1111, 'Çimento Esaslı Yapıştırıcılar', 111, 'M', '1110', 'A'),
    (1121, 'Çimento Esaslı Derzler', 112, 'M', '1120', 'A'),
    (1211, 'Sürme Membranlar', 121, 'M', '1210', 'A')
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
