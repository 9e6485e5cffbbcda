-- Stand-in for the SAP import centre database (FTYPE 13, the scheme's PATH1: cost and profit centres): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 成本中心, 利润中心 imported from SAP
CREATE TABLE COSTCENTER (BUKRS VARCHAR(4), KOSTL VARCHAR(10), KTEXT VARCHAR(20), DATBI DATETIME, DATAB DATETIME);
INSERT INTO COSTCENTER VALUES ('1000', 'C000', '已撤销', '2025-12-31 00:00:00', '2020-01-01 00:00:00');
CREATE TABLE PROFITCENTER (BUKRS VARCHAR(4), PRCTR VARCHAR(10), KTEXT VARCHAR(20), DATBI DATETIME, DATAB DATETIME);

-- 002 基础数据导出 (frmDataOutput)

