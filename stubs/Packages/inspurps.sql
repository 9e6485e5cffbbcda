-- Stand-in for an Inspur PS (FTYPE 11) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类型; owned by the database user of the scheme's CONNSTRING (User ID=LC0019999: LC0019999.ZWPZLX)
CREATE TABLE ZWPZLX (ZWPZLX_LXBH VARCHAR(10), ZWPZLX_LXMC VARCHAR(50), ZWPZLX_PZZ VARCHAR(10));
INSERT INTO ZWPZLX VALUES ('01', '记账凭证', '记');
INSERT INTO ZWPZLX VALUES ('02', '付款凭证', '付');

-- 002 基础数据导出 (frmDataOutput)

