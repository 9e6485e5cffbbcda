-- Stand-in for a UFIDA T6 (FTYPE 15) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证字 (dsign): ISIGNSEQ 序号, CSIGN 凭证字, CTEXT 名称
CREATE TABLE dsign (I_ID INTEGER, ISIGNSEQ INTEGER PRIMARY KEY, CSIGN VARCHAR(8), CTEXT VARCHAR(30));
INSERT INTO dsign VALUES (1, 1, '记', '记账凭证');
INSERT INTO dsign VALUES (2, 2, '收', '收款凭证');
INSERT INTO dsign VALUES (3, 3, '付', '付款凭证');

-- 002 基础数据导出 (frmDataOutput)

