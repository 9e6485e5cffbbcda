-- Stand-in for a UFIDA T+ (FTYPE 10) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)
-- 往来单位(partnerType 供应商/客户): 档案导入写入
CREATE TABLE AA_Partner (code VARCHAR(50) PRIMARY KEY, name VARCHAR(200), partnerType VARCHAR(20));
INSERT INTO AA_Partner VALUES ('K01', '仁和医院', '客户');

