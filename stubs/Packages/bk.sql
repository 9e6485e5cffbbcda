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

-- 002 基础数据导出 (frmDataOutput)

