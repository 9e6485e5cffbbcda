-- Stand-in for a Kingdee K3 Cloud (FTYPE 12) account (reached through the Voucher facade's K3CloudInterFace calls): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证字
CREATE TABLE T_BD_VoucherGroup (FNumber VARCHAR(30) PRIMARY KEY, FName VARCHAR(50));
INSERT INTO T_BD_VoucherGroup VALUES ('PRE001', '记');
INSERT INTO T_BD_VoucherGroup VALUES ('PRE002', '收');
-- 科目 (T_BD_Account: FDC 1 借 -1 贷; FFlexNumbers/FFlexNames 核算维度, comma separated), 核算维度 (T_BD_FlexItemProperty),
-- 银行账号 (T_CN_BankAcnt)
CREATE TABLE T_BD_Account (FNumber VARCHAR(40) PRIMARY KEY, FName VARCHAR(100), FLevel INTEGER, FDC INTEGER, FParentID VARCHAR(40),
    FIsCash INTEGER DEFAULT 0, FIsBank INTEGER DEFAULT 0, FFlexNumbers VARCHAR(200) DEFAULT '', FFlexNames VARCHAR(200) DEFAULT '');
INSERT INTO T_BD_Account (FNumber, FName, FLevel, FDC, FParentID, FIsBank) VALUES ('1002', '银行存款', 1, 1, '', 1);
INSERT INTO T_BD_Account VALUES ('100201', '工商银行', 2, 1, '1002', 0, 1, 'FLX04', '银行账号');
INSERT INTO T_BD_Account VALUES ('1122', '应收账款', 1, 1, '', 0, 0, 'FLX02', '客户');
INSERT INTO T_BD_Account VALUES ('2202', '应付账款', 1, -1, '', 0, 0, 'FLX01,FLX03', '供应商,部门');
INSERT INTO T_BD_Account VALUES ('6602', '管理费用', 1, 1, '', 0, 0, 'FLX05,FLX06', '项目,项目');
CREATE TABLE T_BD_FlexItemProperty (FNumber VARCHAR(20) PRIMARY KEY, FName VARCHAR(50), FFlexNumber VARCHAR(20));
INSERT INTO T_BD_FlexItemProperty VALUES ('FLX01', '供应商', 'FF100001');
INSERT INTO T_BD_FlexItemProperty VALUES ('FLX02', '客户', 'FF100002');
INSERT INTO T_BD_FlexItemProperty VALUES ('FLX03', '部门', 'FF100003');
INSERT INTO T_BD_FlexItemProperty VALUES ('FLX04', '银行账号', 'FF100004');
INSERT INTO T_BD_FlexItemProperty VALUES ('FLX05', '项目', 'FF100005');
INSERT INTO T_BD_FlexItemProperty VALUES ('FLX06', '项目', 'FF100006');
CREATE TABLE T_CN_BankAcnt (FNumber VARCHAR(20) PRIMARY KEY, FName VARCHAR(50));
INSERT INTO T_CN_BankAcnt VALUES ('001', '工行基本户');

-- 002 基础数据导出 (frmDataOutput)
-- 供应商、客户、物料、员工、部门(FNUMBER 编码, FNAME 名称): 档案导出写入
CREATE TABLE T_BD_SUPPLIER (FNUMBER VARCHAR(80) PRIMARY KEY, FNAME VARCHAR(255));
CREATE TABLE T_BD_CUSTOMER (FNUMBER VARCHAR(80) PRIMARY KEY, FNAME VARCHAR(255));
CREATE TABLE T_BD_MATERIAL (FNUMBER VARCHAR(80) PRIMARY KEY, FNAME VARCHAR(255));
CREATE TABLE T_HR_EMPINFO (FNUMBER VARCHAR(80) PRIMARY KEY, FNAME VARCHAR(255));
CREATE TABLE T_BD_DEPARTMENT (FNUMBER VARCHAR(80) PRIMARY KEY, FNAME VARCHAR(255));
INSERT INTO T_BD_SUPPLIER VALUES ('01.001', '华北医药公司');

