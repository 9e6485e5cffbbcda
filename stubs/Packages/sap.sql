-- Stand-in for a SAP system's tables (FTYPE 13; read through stubs/FinanceServer's SAP RFC stand-in): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 总账科目, 成本中心, 利润中心 per company code BUKRS (read through the RFC function ReadTable of stubs/FinanceServer/Sap.cs);
-- DATBI/DATAB valid to/from
CREATE TABLE ACCOUNT (BUKRS VARCHAR(4), SAKNR VARCHAR(10), TXT50 VARCHAR(50));
INSERT INTO ACCOUNT VALUES ('1000', '1002', '银行存款');
INSERT INTO ACCOUNT VALUES ('1000', '2202', '应付账款-国内');
INSERT INTO ACCOUNT VALUES ('2000', '2202', '应付账款(2000)');
CREATE TABLE COSTCENTER (BUKRS VARCHAR(4), KOSTL VARCHAR(10), KTEXT VARCHAR(20), DATBI VARCHAR(20), DATAB VARCHAR(20));
INSERT INTO COSTCENTER VALUES ('1000', 'C100', '行政部', '9999-12-31 00:00:00', '2026-01-01 00:00:00');
INSERT INTO COSTCENTER VALUES ('2000', 'C900', '其他公司', '9999-12-31 00:00:00', '2026-01-01 00:00:00');
CREATE TABLE PROFITCENTER (BUKRS VARCHAR(4), PRCTR VARCHAR(10), KTEXT VARCHAR(20), DATBI VARCHAR(20), DATAB VARCHAR(20));
INSERT INTO PROFITCENTER VALUES ('1000', 'P100', '华北区', '9999-12-31 00:00:00', '2026-01-01 00:00:00');

-- 002 基础数据导出 (frmDataOutput)

