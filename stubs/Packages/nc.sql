-- Stand-in for a UFIDA NC (FTYPE 4) database (Oracle dialect): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类别 (the view v_pzlb)
CREATE TABLE v_pzlb (CODE VARCHAR(20) PRIMARY KEY, NAME VARCHAR(50));
INSERT INTO v_pzlb VALUES ('01', '记账凭证');
INSERT INTO v_pzlb VALUES ('02', '现金凭证');

-- 002 基础数据导出 (frmDataOutput)

