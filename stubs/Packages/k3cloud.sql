-- Stand-in for a Kingdee K3 Cloud (FTYPE 12) account (reached through the Voucher facade's K3CloudInterFace calls): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证字
CREATE TABLE T_BD_VoucherGroup (FNumber VARCHAR(30) PRIMARY KEY, FName VARCHAR(50));
INSERT INTO T_BD_VoucherGroup VALUES ('PRE001', '记');
INSERT INTO T_BD_VoucherGroup VALUES ('PRE002', '收');

-- 002 基础数据导出 (frmDataOutput)

