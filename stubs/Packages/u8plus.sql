-- Stand-in for a UFIDA U8+ (FTYPE 16, without OpenAPI) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证字 (dsign): ISIGNSEQ 序号, CSIGN 凭证字, CTEXT 名称
CREATE TABLE dsign (I_ID INTEGER, ISIGNSEQ INTEGER PRIMARY KEY, CSIGN VARCHAR(8), CTEXT VARCHAR(30));
INSERT INTO dsign VALUES (1, 1, '记', '记账凭证');
INSERT INTO dsign VALUES (2, 2, '收', '收款凭证');
INSERT INTO dsign VALUES (3, 3, '付', '付款凭证');
-- 科目 (code: 级次 igrade, 末级 bend, 方向 bproperty 1 借, 类型 cclass_engl; 辅助核算 bcus 客户, bsup 供应商, bdept 部门,
-- bperson 职员, bitem 项目 (大类 cass_item), bcDefineN 自定义项N; iyear 年度); 自定义项 (Userdef), 项目大类 (FITEM)
CREATE TABLE code (i_id INTEGER PRIMARY KEY, iyear INTEGER, ccode VARCHAR(40), ccode_name VARCHAR(100), ccode_engl VARCHAR(100), cclass VARCHAR(10),
    cclass_engl VARCHAR(10), cclassany VARCHAR(10), cclassany_engl VARCHAR(10), igrade INTEGER, bproperty INTEGER, cbook_type VARCHAR(10),
    cbook_type_engl VARCHAR(10), chelp VARCHAR(20), cexch_name VARCHAR(20), cmeasure VARCHAR(20), bperson INTEGER, bcus INTEGER,
    bsup INTEGER, bdept INTEGER, bitem INTEGER, cass_item VARCHAR(10), br INTEGER, be INTEGER, cgather VARCHAR(10), bend INTEGER,
    bexchange INTEGER, bcash INTEGER, bbank INTEGER, bused INTEGER, bd_c INTEGER, dbegin DATETIME, dend DATETIME, itrans INTEGER,
    bclose INTEGER, cother VARCHAR(10), iotherused INTEGER, bcDefine1 INTEGER, bcDefine2 INTEGER, bcDefine3 INTEGER, bcDefine4 INTEGER,
    bcDefine5 INTEGER, bcDefine6 INTEGER, bcDefine7 INTEGER, bcDefine8 INTEGER, bcDefine9 INTEGER, bcDefine10 INTEGER, bcDefine11 INTEGER,
    bcDefine12 INTEGER, bcDefine13 INTEGER, bcDefine14 INTEGER, bcDefine15 INTEGER, bcDefine16 INTEGER, iViewItem INTEGER, bGCJS INTEGER,
    bCashItem INTEGER, pubufts VARCHAR(20), bReport INTEGER, cUserDefineType VARCHAR(20));
INSERT INTO code (iyear, ccode, ccode_name, igrade, bend, bproperty, cclass_engl, bcus, bsup, bdept, bperson, bitem, cass_item, br, be, bcDefine1) VALUES (2026, '1002', '银行存款', 1, 0, 1, 'ZC', 0, 0, 0, 0, 0, NULL, 0, 1, 0);
INSERT INTO code (iyear, ccode, ccode_name, igrade, bend, bproperty, cclass_engl, bcus, bsup, bdept, bperson, bitem, cass_item, br, be, bcDefine1) VALUES (2026, '100201', '工商银行', 2, 1, 1, 'ZC', 0, 0, 0, 0, 0, NULL, 0, 1, 0);
INSERT INTO code (iyear, ccode, ccode_name, igrade, bend, bproperty, cclass_engl, bcus, bsup, bdept, bperson, bitem, cass_item, br, be, bcDefine1) VALUES (2026, '6602', '管理费用', 1, 1, 1, 'SY', 0, 0, 0, 1, 1, '00', 0, 0, 1);
INSERT INTO code (iyear, ccode, ccode_name, igrade, bend, bproperty, cclass_engl, bcus, bsup, bdept, bperson, bitem, cass_item, br, be, bcDefine1) VALUES (2026, '1122', '应收账款', 1, 1, 1, 'ZC', 1, 0, 0, 0, 0, NULL, 0, 0, 0);
INSERT INTO code (iyear, ccode, ccode_name, igrade, bend, bproperty, cclass_engl, bcus, bsup, bdept, bperson, bitem, cass_item, br, be, bcDefine1) VALUES (2026, '2202', '应付账款', 1, 1, 0, 'FZ', 0, 1, 1, 0, 0, NULL, 0, 0, 0);
INSERT INTO code (iyear, ccode, ccode_name, igrade, bend, bproperty, cclass_engl, bcus, bsup, bdept, bperson, bitem, cass_item, br, be, bcDefine1) VALUES (2025, '1122', '应收账款', 1, 1, 1, 'ZC', 0, 1, 0, 0, 0, NULL, 0, 0, 0);
CREATE TABLE Userdef (cclass VARCHAR(20), citem VARCHAR(20), citemname VARCHAR(50), cid INTEGER);
INSERT INTO Userdef VALUES ('单据头', '自定义项1', '合同号', 1);
INSERT INTO Userdef VALUES ('单据头', '自定义项2', '', 2);
CREATE TABLE FITEM (CITEM_CLASS VARCHAR(10), CITEM_NAME VARCHAR(50));
INSERT INTO FITEM VALUES ('00', '项目管理');

-- 002 基础数据导出 (frmDataOutput)
-- 供应商、客户、存货(与存货分类), 档案导出写入
CREATE TABLE Vendor (cVenCode VARCHAR(20) PRIMARY KEY, cVenName VARCHAR(98), cVenAbbName VARCHAR(60), cDCCode VARCHAR(12), cVenAddress VARCHAR(255));
CREATE TABLE Customer (cCusCode VARCHAR(20) PRIMARY KEY, cCusName VARCHAR(98), cCusAbbName VARCHAR(60), cCCCode VARCHAR(12), cCusAddress VARCHAR(255));
CREATE TABLE Inventory (cInvCode VARCHAR(60) PRIMARY KEY, cInvName VARCHAR(255), cInvStd VARCHAR(255), iTaxRate DECIMAL(5,2), cInvCCode VARCHAR(12));
CREATE TABLE InventoryClass (cInvCCode VARCHAR(12) PRIMARY KEY, cInvCName VARCHAR(255));
INSERT INTO Vendor VALUES ('01.001', '华北医药公司', '华北医药公司', NULL, '北京');
INSERT INTO Customer VALUES ('K01', '仁和医院', '仁和医院', NULL, '北京');
INSERT INTO Inventory VALUES ('1.01', '阿莫西林', '0.25g*24', 13, '01');
INSERT INTO InventoryClass VALUES ('01', '药品');

