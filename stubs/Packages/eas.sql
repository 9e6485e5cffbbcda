-- Stand-in for a Kingdee EAS (FTYPE 1) database: the tables the ERP looks codes up in, a few rows.
CREATE TABLE T_ORG_Company (FID VARCHAR(44) PRIMARY KEY, FNumber VARCHAR(80), FName_L2 VARCHAR(255), FIsLeaf INTEGER);
CREATE TABLE T_BD_Person (FID VARCHAR(44) PRIMARY KEY, FNumber VARCHAR(80), FName_L2 VARCHAR(255));
CREATE TABLE T_BD_Customer (FID VARCHAR(44) PRIMARY KEY, FNumber VARCHAR(80), FName_L2 VARCHAR(255));
CREATE TABLE T_BD_Supplier (FID VARCHAR(44) PRIMARY KEY, FNumber VARCHAR(80), FName_L2 VARCHAR(255));
CREATE TABLE T_BD_Material (FID VARCHAR(44) PRIMARY KEY, FNumber VARCHAR(80), FName_L2 VARCHAR(255));
CREATE TABLE T_BD_AccountView (FID VARCHAR(44) PRIMARY KEY, FNumber VARCHAR(80), FName_L2 VARCHAR(255), FIsLeaf INTEGER);

INSERT INTO T_ORG_Company VALUES ('c1', '01', '采购部', 1);
INSERT INTO T_ORG_Company VALUES ('c2', '02', '销售部', 1);
INSERT INTO T_BD_Person VALUES ('p1', '001', '张三');
INSERT INTO T_BD_Person VALUES ('p2', '002', '李四');
INSERT INTO T_BD_Customer VALUES ('k1', 'K01', '仁和医院');
INSERT INTO T_BD_Customer VALUES ('k2', 'K02', '人民药房');
INSERT INTO T_BD_Supplier VALUES ('s1', '01.001', '华北医药公司');
INSERT INTO T_BD_Supplier VALUES ('s2', '02', '康泰药业');
INSERT INTO T_BD_Material VALUES ('m1', '1.01', '阿莫西林');
INSERT INTO T_BD_Material VALUES ('m2', '1.02', '板蓝根颗粒');
INSERT INTO T_BD_AccountView VALUES ('a1', '2202', '应付账款', 1);
INSERT INTO T_BD_AccountView VALUES ('a2', '1122', '应收账款', 1);

-- 002 财务数据导入 (frmDataImport)
-- 科目 (T_BD_AccountView: FDC 0 借 1 贷, FAsstNumbers/FAsstNames 辅助核算, '+' separated) and 辅助核算类型 (T_BD_AsstActType),
-- read through stubs/FinanceServer/Eas.cs
ALTER TABLE T_BD_AccountView ADD COLUMN FLongName VARCHAR(255);
ALTER TABLE T_BD_AccountView ADD COLUMN FLevel INTEGER DEFAULT 1;
ALTER TABLE T_BD_AccountView ADD COLUMN FDC INTEGER DEFAULT 0;
ALTER TABLE T_BD_AccountView ADD COLUMN FAccountType VARCHAR(10) DEFAULT '01';
ALTER TABLE T_BD_AccountView ADD COLUMN FIsQty INTEGER DEFAULT 0;
ALTER TABLE T_BD_AccountView ADD COLUMN FUnit VARCHAR(20) DEFAULT '';
ALTER TABLE T_BD_AccountView ADD COLUMN FIsCash INTEGER DEFAULT 0;
ALTER TABLE T_BD_AccountView ADD COLUMN FIsBank INTEGER DEFAULT 0;
ALTER TABLE T_BD_AccountView ADD COLUMN FParentNumber VARCHAR(80) DEFAULT '';
ALTER TABLE T_BD_AccountView ADD COLUMN FAsstNumbers VARCHAR(200) DEFAULT '';
ALTER TABLE T_BD_AccountView ADD COLUMN FAsstNames VARCHAR(200) DEFAULT '';
UPDATE T_BD_AccountView SET FLongName='应付账款', FDC=1, FAccountType='02', FAsstNumbers='01+02', FAsstNames='供应商+部门' WHERE FNumber='2202';
UPDATE T_BD_AccountView SET FLongName='应收账款', FAsstNumbers='03', FAsstNames='客户' WHERE FNumber='1122';
INSERT INTO T_BD_AccountView (FID, FNumber, FName_L2, FIsLeaf, FLongName, FIsQty, FIsBank) VALUES ('a3', '1002', '银行存款', 0, '银行存款', NULL, 1);
INSERT INTO T_BD_AccountView (FID, FNumber, FName_L2, FIsLeaf, FLongName, FLevel, FIsBank, FParentNumber) VALUES ('a4', '100201', '工商银行', 1, '银行存款_工商银行', 2, 1, '1002');
CREATE TABLE T_BD_AsstActType (FNumber VARCHAR(20) PRIMARY KEY, FName_L2 VARCHAR(50));
INSERT INTO T_BD_AsstActType VALUES ('01', '供应商');
INSERT INTO T_BD_AsstActType VALUES ('02', '部门');
INSERT INTO T_BD_AsstActType VALUES ('03', '客户');

-- 002 基础数据导出 (frmDataOutput)

