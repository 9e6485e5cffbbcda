-- Stand-in for the finance package of FTYPE 7 (BK): the one table the ERP looks codes up in, a few rows.
-- fzhswlh: 辅助核算往来 items of every kind, qydm the enterprise code.
CREATE TABLE fzhswlh (fzhswlh_Codeid VARCHAR(50) PRIMARY KEY, name VARCHAR(100), qydm VARCHAR(20));
INSERT INTO fzhswlh VALUES ('01.001', '华北医药公司', '01');
INSERT INTO fzhswlh VALUES ('K01', '仁和医院', '01');
INSERT INTO fzhswlh VALUES ('01', '采购部', '01');

-- 002 财务数据导入 (frmDataImport)
-- 凭证类别
CREATE TABLE PZLB (PZLBJC_ID VARCHAR(10) PRIMARY KEY, NAME VARCHAR(30));
INSERT INTO PZLB VALUES ('记', '记账凭证');
INSERT INTO PZLB VALUES ('银', '银行凭证');
-- 科目 (KM: JBBZ 0 末级, YEFX 借/贷, WLFZZ 往来辅助账, KMLBID 科目类别, name_py 助记码); baseinf: the account set's one row
CREATE TABLE KM (KM_CODEID VARCHAR(40) PRIMARY KEY, NAME VARCHAR(100), JBBZ VARCHAR(2), YEFX VARCHAR(2), WLFZZ INTEGER, KMLBID VARCHAR(2), name_py VARCHAR(20));
INSERT INTO KM VALUES ('1002', '银行存款', '1', '借', 0, '1', 'YHCK');
INSERT INTO KM VALUES ('100201', '工商银行', '0', '借', 0, '1', 'GSYH');
INSERT INTO KM VALUES ('1122', '应收账款', '0', '借', 1, '1', 'YSZK');
INSERT INTO KM VALUES ('2202', '应付账款', '0', '贷', 1, '2', 'YFZK');
CREATE TABLE baseinf (qydm VARCHAR(20), qymc VARCHAR(100));
INSERT INTO baseinf VALUES ('01', '总部');

-- 002 基础数据导出 (frmDataOutput)

