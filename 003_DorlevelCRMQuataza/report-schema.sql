-- Report views that the ERP fills and no entity maps, as the plainest tables. The report DAOs
-- (src/DataAccess/Report) read them with T-SQL that runs through SqlServerOnPostgres.
--
-- Column order is the order the code reads them: the SELECT lists of the DAOs for the tables they
-- name column by column, and for "SELECT *" tables the columns the DAO filters on first, then the
-- columns the report view shows. Amounts the SQL takes apart with REPLACE(...,'.','') /
-- REPLACE(...,',','.') are Turkish-formatted text ('1.234,56'), dates the SQL reads with
-- CONVERT(DATE, x, 104) or SUBSTRING are 'dd.mm.yyyy' text, and the dates it compares with a
-- CONVERT(DATE, ...) result are dates. Node, party and customer ids are integers like the ids of
-- the base CRM tables they come from.

-- Orders --------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS BELRORA_SIPARIS_OZET (
    SAS_NO varchar(20),
    BELGE_TARIHI date,
    BAYI_KODU varchar(20),
    BAYI_ADI varchar(100),
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    TOPLAM varchar(30),
    PLASIYER_KODU varchar(20),
    PARENTID integer
);

CREATE TABLE IF NOT EXISTS BELRORA_SIPARIS_TUMOZET (
    SAS_NO varchar(20),
    MALZEME_ADI varchar(100)
);

CREATE TABLE IF NOT EXISTS BELRORA_ACIKSIPARISLER (
    SAS_NO varchar(20),
    BELGE_TARIHI date,
    BAYI_KODU varchar(20),
    BAYI_ADI varchar(100),
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    SIPARIS_MIKTARI numeric(18,3),
    ACIK_MIKTAR numeric(18,3),
    OLCU_BIRIMI varchar(10),
    PLASIYER_KODU varchar(20),
    PARENTID integer
);

CREATE TABLE IF NOT EXISTS BELRORA_BEKLEYEN_SIPARISLER (
    SAS_NO varchar(20),
    BELGE_TARIHI date,
    BAYI_KODU varchar(20),
    BAYI_ADI varchar(100),
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    MIKTAR numeric(18,3),
    OLCU_BIRIMI varchar(10),
    TOPLAM varchar(30),
    PLASIYER_KODU varchar(20),
    PARENTID integer
);

CREATE TABLE IF NOT EXISTS BELRORA_BUGUN_GIRILEN_SIPARISLER (
    BAYI_KODU varchar(20),
    BAYI_ADI varchar(100),
    TOPLAM varchar(30),
    SAS_NO varchar(20),
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    MIKTAR numeric(18,3),
    OLCU_BIRIMI varchar(10),
    PLASIYER_KODU varchar(20),
    PARENTID integer
);

CREATE TABLE IF NOT EXISTS BELRORA_FATURALASAN_SIPARISLER (
    BAYI_KODU varchar(20),
    BAYI_ADI varchar(100),
    TOPLAM varchar(30),
    SAS_NO varchar(20),
    BELGE_TARIHI date,
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    MIKTAR numeric(18,3),
    OLCU_BIRIMI varchar(10),
    PLASIYER_KODU varchar(20),
    PARENTID integer
);

CREATE TABLE IF NOT EXISTS BELRORA_SIPARIS_KALEM (
    SAS_NO varchar(20),
    KALEM varchar(10),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    MIKTAR numeric(18,3),
    OLCU_BIRIMI varchar(10),
    NET_TUTAR varchar(30)
);

-- Dashboard totals: TOPLAM is text with a decimal comma, TONE a number.
CREATE TABLE IF NOT EXISTS BELRORA_TODAYORDERSWITHTONE (
    BAYI_KODU varchar(20),
    TOPLAM varchar(30),
    TONE numeric(18,3)
);

CREATE TABLE IF NOT EXISTS BELRORA_PENDINGORDERSWITHTONE (
    BAYI_KODU varchar(20),
    BELGE_TARIHI date,
    TOPLAM varchar(30),
    TONE numeric(18,3)
);

CREATE TABLE IF NOT EXISTS BELRORA_INVOICEDORDERSWITHTONE (
    BAYI_KODU varchar(20),
    BELGE_TARIHI date,
    TOPLAM varchar(30),
    TONE numeric(18,3)
);

CREATE TABLE IF NOT EXISTS BELRORA_MONTHLY_REGIONAL_SALE (
    NODEID integer,
    AMOUNT numeric(18,2),
    TONE numeric(18,3)
);

CREATE TABLE IF NOT EXISTS BELRORA_PERSONELACTUALTARGET (
    NODEID integer,
    AMOUNT numeric(18,2),
    TONE numeric(18,3)
);

-- Targets -------------------------------------------------------------------------------------

-- AMOUNT and TONE are text with a decimal comma; YEAR is the target's year.
CREATE TABLE IF NOT EXISTS BELRORA_PERSONALSALETARGET (
    PARTYCODE varchar(20),
    YEAR integer,
    AMOUNT varchar(30),
    TONE varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_SAPFATURA (
    BAYI_KODU varchar(20),
    YARATMA_TARIHI varchar(20),
    NET_DEGER varchar(30),
    FATURALANAN_MIKTAR varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_PERIODICNODETARGET (
    NODEID integer,
    AMOUNT numeric(18,2),
    TONE numeric(18,3)
);

CREATE TABLE IF NOT EXISTS BELRORA_PERIODICACTUALPERSONELTARGET (
    NODEID integer,
    AMOUNT numeric(18,2),
    TONE numeric(18,3)
);

-- Invoices ------------------------------------------------------------------------------------

-- VADE_TARIHI holds the payment days as digits (the SQL casts it to INT); SABIT_VADE is a
-- 'dd.mm.yyyy' fixed due date or '00.00.0000'.
CREATE TABLE IF NOT EXISTS BELRORA_FATURADETAY (
    BAYI_ADI varchar(100),
    BAYI_KODU varchar(20),
    YARATMA_TARIHI date,
    FATURA_BELGESI varchar(20),
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    GENEL_TOPLAM varchar(30),
    SABIT_VADE varchar(10),
    ODEME_KOSULU varchar(10),
    VADE_TARIHI varchar(10),
    MALZEME_ADI varchar(100)
);

CREATE TABLE IF NOT EXISTS BELRORA_ODEMEKOSUL (
    ANAHTAR varchar(10),
    VADE integer
);

-- CARI_KODU is the customer code left-padded with zeros to 10 characters.
CREATE TABLE IF NOT EXISTS BELRORA_YASLANDIRMA (
    CARI_ADI varchar(100),
    CARI_KODU varchar(10),
    FATURA_TARIHI varchar(10),
    ACIKLAMA varchar(200),
    VADETARIHI varchar(10),
    TUTAR varchar(30),
    BANKA varchar(10),
    ADAT varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_BANKALAR (
    KOD varchar(10),
    BANKA_ADI varchar(100)
);

CREATE TABLE IF NOT EXISTS BELRORA_FATURA_DETAYBILGILERI (
    FATURA_BELGESI varchar(20),
    BAYI_KODU varchar(20),
    KALEM varchar(10),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    FATURALANAN_MIKTAR varchar(30),
    OLCU_BIRIMI varchar(10),
    NET_TUTAR varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_INVOICETOTAL (
    PARENTID integer,
    TUTAR varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_GUNCELLEME (
    RAPOR_TABLO_ADI varchar(100),
    GUNCELLEME_TARIHI timestamp
);

-- Customer account, cheques, risk -------------------------------------------------------------

CREATE TABLE IF NOT EXISTS BELRORA_CEKSENET (
    ID_COSTOMER varchar(20),
    CUSTOMER_NAME varchar(100),
    DOCUMENT_TYPE varchar(20),
    DOCUMENT_NO varchar(30),
    DUE_DATE varchar(10),
    AMOUNT varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_RISK_ZF075 (
    CARI_KOD varchar(20),
    CARI_ISIM varchar(100),
    TOPLAM_RISK varchar(30),
    KULLANILABILIRLIK varchar(30),
    KENDI_CEKI varchar(30),
    CIROLU_CEKI varchar(30),
    ACIK_HESABI varchar(30),
    TEMINATLAR varchar(30),
    ODEME_TUTARI varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_CARI_HAREKET (
    CARI_KOD varchar(20),
    TARIHI varchar(10),
    BELGE_NO varchar(30),
    ACIKLAMA varchar(200),
    BORC varchar(30),
    ALACAK varchar(30),
    BAKIYE varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_AYLIKBA (
    CARI_KODU varchar(20),
    CARI_ADI varchar(100),
    DONEM varchar(7),
    BELGE_SAYISI integer,
    TUTAR varchar(30)
);

-- Read by name; the balances are numbers because the code converts them with Convert.ToDouble.
CREATE TABLE IF NOT EXISTS BELRORA_CARIMUTABAKAT (
    TARIHI varchar(10),
    CARI_KOD varchar(20),
    MUSTERI_ADI varchar(100),
    BORC_BAKIYE numeric(18,2),
    ALACAK_BAKIYE numeric(18,2),
    CARI_ADRES varchar(200),
    SEHIRADI varchar(50),
    FAX varchar(20)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_CARIHAREKET_ZF067 (
    TARIHI varchar(10),
    CARI_KOD varchar(20)
);

-- Company -------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS BELRORA_COMPANY_INFO (
    CARI_KOD varchar(20),
    CARI_ISIM varchar(100),
    CARI_ADRES varchar(200),
    IL varchar(50),
    CARI_TEL varchar(20),
    VERGI_DAIRESI varchar(50),
    VERGI_NO varchar(20)
);

-- TESLIM_CARI is a delivery customer's code, CARI_KOD the code of the customer it delivers for.
CREATE TABLE IF NOT EXISTS BELRORA_TESLIMCARI (
    CARI_KOD varchar(20),
    TESLIM_CARI varchar(20)
);

-- Sales comparison, campaigns, bonuses --------------------------------------------------------

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_KARSILASTIRMA (
    CARI_KOD varchar(20),
    CARI_ISIM varchar(100),
    KUMULE_GECEN_YIL_AB numeric(18,2),
    KUMULE_BU_YIL_AB numeric(18,2),
    KUMULE_GECEN_YIL_C numeric(18,2),
    KUMULE_BU_YIL_C numeric(18,2),
    KUMULE_GECEN_YIL_D numeric(18,2),
    KUMULE_BU_YIL_D numeric(18,2),
    KUMULE_GECEN_YIL_E numeric(18,2),
    KUMULE_BU_YIL_E numeric(18,2),
    KUMULE_GECEN_YIL_F numeric(18,2),
    KUMULE_BU_YIL_F numeric(18,2),
    GECEN_YIL_TOPLAM numeric(18,2),
    BU_YIL_TOPLAM numeric(18,2)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_KAMPANYALAR (
    BAYI_KOD varchar(20),
    BAYI_ADI varchar(100),
    KAMPANYA_ADI varchar(100),
    BASLANGIC_TARIHI varchar(10),
    BITIS_TARIHI varchar(10),
    HEDEF varchar(30),
    GERCEKLESEN varchar(30)
);

-- WBonusRdlReport names FIRMAADI and SOZLESMENO.
CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_PRIM1 (
    KOD varchar(20),
    FIRMAADI varchar(100),
    SOZLESMENO varchar(30),
    DONEM varchar(20),
    HEDEF varchar(30),
    GERCEKLESEN varchar(30),
    PRIM_TUTARI varchar(30)
);

CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_PRIM2 (
    KOD varchar(20),
    FIRMAADI varchar(100),
    SOZLESMENO varchar(30),
    DONEM varchar(20),
    HEDEF varchar(30),
    GERCEKLESEN varchar(30),
    PRIM_TUTARI varchar(30)
);

-- Payments by POS: the POS log ---------------------------------------------------------------------
-- BELRORA_PAYMENT_MONITOR and BELRORA_PAYMENT_MONITOR_INFO are the POS log that the card payments write
-- (BELRORA_POSLOG, created by the application), in the column order that the report reads: each sale
-- has a SEND row (the request) and a GET row (the bank's answer), and the report reads the GET rows.
create or replace view BELRORA_PAYMENT_MONITOR as
select ID, PACKET, CUSTOMERCODE as CARIKOD, OPERATIONDATE, BANKID, ISPAID, BANKORDERID, CARDOWNER, PRICE,
       INSTALLMENT, BANKRESPONSE
from BELRORA_POSLOG;

create or replace view BELRORA_PAYMENT_MONITOR_INFO as
select PACKET, BANKORDERID, CUSTOMERCODE as CARIKOD, OPERATIONDATE, CREDITCARD, CARDOWNER, PRICE, CALCULATEDPRICE,
       INSTALLMENT, BANKRESPONSE
from BELRORA_POSLOG;

-- Projects and visits -------------------------------------------------------------------------
-- BELRORA_SOZLESME and BELRORA_VISITS are the CRM's own contracts and visits, which the portal writes: the
-- contracts (BELRORA_PROJECT) with their master project's type, and the region node of the contract's owner
-- (a node of type 3, as the reports' region lists find it); the visits (EVENT with BELRORA_EVENTEXT).
create or replace view BELRORA_SOZLESME as
select p.PARTYID, n.NODEID as BOLGEID, p.RESELLERID, p.SUBRESELLERID, p.MASTERPROJECTID, m.PROJECTTYPE as PROJE_TIPI,
       p.STATUS as STATUSID, p.STARTDATE::date as BASLANGIC_TARIHI, p.ENDDATE::date as BITIS_TARIHI, p.NAME as PROJE_ADI
from BELRORA_PROJECT p
left join BELRORA_PROJECTMASTER m on m.CODE = p.MASTERPROJECTID
left join PARTY o on o.PARTYID = p.PARTYID
left join NODE n on n.NODEID = o.NODEID and n.NODETYPEID = 3;

create or replace view BELRORA_VISITS as
select x.INSERTUSERID, e.CUSTOMERID as RESELLERID, x.SUBRESELLERID, x.PROJECTID, x.VISITREASON as VISITREASONID,
       e.EVENTDEFID::varchar as VISITTYPEID, e.STARTDATETIME as STARTDATE, e.EXPLANATION as ACIKLAMA
from EVENT e
join BELRORA_EVENTEXT x on x.EVENTID = e.EVENTID;

-- The parties (PARTYID) whose projects and visits a regional manager (OWNERID, a user of the group
-- Satış Bölge Müdürü) sees in these reports when he names no representative: the CRM's own table,
-- which no entity maps.
CREATE TABLE IF NOT EXISTS ALLOWEDPARTIES (
    OWNERID integer NOT NULL,
    PARTYID integer NOT NULL,
    PRIMARY KEY (OWNERID, PARTYID)
);

-- Waybills ------------------------------------------------------------------------------------

-- FIILI_MH_TARIHI is 'dd.mm.yyyy' text ('00.00.0000' when not yet shipped).
CREATE TABLE IF NOT EXISTS BELRORA_RAPOR_IRSALIYE_SEVK (
    BAYI_ADI varchar(100),
    BAYI_KODU varchar(20),
    IRSALIYE_NO varchar(20),
    TESLIMAT_NO varchar(20),
    TESLIM_ALAN_KODU varchar(20),
    TESLIM_ALAN_ADI varchar(100),
    FIILI_MH_TARIHI varchar(10),
    TOPLAM_AGIRLIK numeric(18,3),
    TESLIMAT_MIKTARI numeric(18,3),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    OLCU_BIRIMI varchar(10),
    SAS_NO varchar(20),
    ACIKLAMA varchar(200)
);

CREATE TABLE IF NOT EXISTS BELRORA_IRSALIYE_DETAY (
    TESLIMAT_NO varchar(20),
    BAYI_KODU varchar(20),
    IRSALIYE_NO varchar(20),
    MALZEME_KODU varchar(20),
    MALZEME_ADI varchar(100),
    TESLIMAT_MIKTARI numeric(18,3),
    OLCU_BIRIMI varchar(10),
    SAS_NO varchar(20)
);

-- Visits --------------------------------------------------------------------------------------
-- BELRORA_RESELLERCUSTOMERVISITLIST is the list of visits that BELRORA_ResellerCustomerVisitListEntity
-- reads: a view over the CRM's events and their extension, not an ERP table. The application
-- creates it as an empty table at its first start; this replaces that table with the view. The
-- status is the name of EventStatusEnum's member. A visit to another place is saved on the company's
-- own customer with the place typed in (OTHERRESELLER), which it is listed under.
do $$
begin
    if exists (select 1 from information_schema.tables
               where table_name = 'belrora_resellercustomervisitlist' and table_type = 'BASE TABLE') then
        drop table BELRORA_RESELLERCUSTOMERVISITLIST;
    end if;
end $$;
create or replace view BELRORA_RESELLERCUSTOMERVISITLIST as
select e.EVENTID, x.PROJECTID, x.INSERTUSERID, coalesce(u.NAMESURNAME, u.NAME)::varchar as INSERTUSERNAME,
       x.INSERTDATE, coalesce(nullif(x.OTHERRESELLER, ''), c.CUSTOMERNAME)::varchar as RESELLERNAME,
       s.CUSTOMERNAME as SUBRESELLERNAME, e.STARTDATETIME as EVENTDATE,
       (case e.EVENTSTATUS when 1 then 'New' when 2 then 'EventPlanned' else '' end)::varchar as EVENTSTATUS,
       d.NAME as EVENTTYPE, r.REASONDESC as EVENTREASON, p.NAME as PROJECTNAME
from EVENT e
join BELRORA_EVENTEXT x on x.EVENTID = e.EVENTID
left join PARTY u on u.PARTYID = x.INSERTUSERID
left join CUSTOMER c on c.CUSTOMERID = e.CUSTOMERID
left join CUSTOMER s on s.CUSTOMERID = x.SUBRESELLERID
left join EVENTDEF d on d.EVENTDEFID = e.EVENTDEFID
left join BELRORA_VISITREASON r on r.REASONID = x.VISITREASON
left join BELRORA_PROJECTMASTER p on p.CODE = x.PROJECTID;

-- Pricing conditions ---------------------------------------------------------------------------
-- The ERP's price (ZP61), discount (ZD61, ZD63, ZD65), payment term (ZD67) and freight (ZL62)
-- conditions that the named queries BELRORA_GET* of WCondition.hbm.xml read. An empty key applies
-- to every value; TESLIM_SEKLI is FR, EN or TR; AGIRLIK is the basket weight from which a freight
-- condition applies. TUTAR is the price per OLCU_MIKTARI units in PARA_BIRIMI, the discount in
-- percent or the term in days; VADE_TARIHI makes the term a fixed date; TURU above 0 charges freight.

CREATE TABLE IF NOT EXISTS BELRORA_KOSUL (
    KOSUL varchar(4) NOT NULL,
    MUSTERI_KODU varchar(20),
    MALZEME_KODU varchar(20),
    TESLIM_MUSTERI_KODU varchar(20),
    PROJE_KODU varchar(20),
    ETIC boolean,
    TESLIM_SEKLI varchar(2),
    AGIRLIK numeric(18,3),
    TUTAR numeric(18,4),
    PARA_BIRIMI varchar(5),
    TURU smallint,
    OLCU_MIKTARI numeric(18,3),
    VADE_TARIHI date
);

-- Card payments on account ---------------------------------------------------------------------
-- The orders awaiting payment and the document number of the open invoices, which the named
-- queries BELRORA_GETORDERS and BELRORA_GETINVOICES of WPayable.hbm.xml read. CARI_KODU of the
-- orders is the customer code as the CRM holds it (EXTERNALREF).

CREATE TABLE IF NOT EXISTS BELRORA_ODENECEK_SIPARISLER (
    CARI_KODU varchar(20),
    TARIH date,
    FATIRS_NO varchar(20),
    ODEMETARIHI date,
    GENELTOPLAM numeric(18,2)
);

ALTER TABLE BELRORA_YASLANDIRMA ADD COLUMN IF NOT EXISTS BELGE_NO varchar(30);
