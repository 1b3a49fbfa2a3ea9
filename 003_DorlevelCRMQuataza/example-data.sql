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
    (12, 'Satış Temsilcisi', 'Selim Temsilci', 'temsilci', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'temsilci@company.example', 'T01', 0),
    (13, 'Uygulama Ustası', 'Ulaş Usta', 'usta', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'usta@company.example', 'U01', 0),
    (14, 'Satış Destek', 'Seda Destek', 'destek', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'destek@company.example', 'S01', 0),
    (15, 'Müşteri Destek', 'Murat Destek', 'musteridestek', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'musteridestek@company.example', 'M01', 0),
    (16, 'Pazarlama', 'Pelin Pazarlama', 'pazarlama', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'pazarlama@company.example', 'P01', 0),
    (17, 'Satış Müdürü', 'Mehmet Müdür', 'mudur', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'mudur@company.example', 'SM01', 0),
    (18, 'Satış Bölge Müdürü', 'Bora Bölge', 'bolgemudur', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'bolgemudur@company.example', 'BM01', 0),
    (19, 'Ürün Yöneticisi', 'Ümit Ürün', 'urun', '6b1d1f0e6a51c7bbc0aa23f331ea4ecc0873006c75b133167f82df882954096b337a450830f7aba1e764558c1932b1ef8abc260325030e94f473f91d970ae3c0', 2, 1, 1, false, false, false, 'urun@company.example', 'UY01', 0),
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
