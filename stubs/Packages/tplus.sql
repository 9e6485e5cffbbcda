-- Stand-in for a UFIDA T+ (FTYPE 10) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类别
CREATE TABLE AA_DOCTYPE (ID INTEGER PRIMARY KEY, CODE VARCHAR(20), NAME VARCHAR(50));
INSERT INTO AA_DOCTYPE VALUES (101, '01', '记');
INSERT INTO AA_DOCTYPE VALUES (102, '02', '收');

-- 002 基础数据导出 (frmDataOutput)

