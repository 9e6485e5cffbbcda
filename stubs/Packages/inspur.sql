-- Stand-in for an Inspur LC/GS (FTYPE 8) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类型 of the year 2026 (the ERP's FinanceCurrYear), per unit ZWPZLX_DWBH; owned by the database user
-- of the scheme's CONNSTRING (User ID=LC0019999: LC0019999.ZWPZLX2026)
CREATE TABLE ZWPZLX2026 (ZWPZLX_LXBH VARCHAR(10), ZWPZLX_LXMC VARCHAR(50), ZWPZLX_PZZ VARCHAR(10), ZWPZLX_DWBH VARCHAR(20));
INSERT INTO ZWPZLX2026 VALUES ('01', '记账凭证', '记', '0101');
INSERT INTO ZWPZLX2026 VALUES ('02', '收款凭证', '收', '0101');
INSERT INTO ZWPZLX2026 VALUES ('01', '记账凭证', '记', '0102');

-- 002 基础数据导出 (frmDataOutput)

-- 002 财务对账 (frmReport)

