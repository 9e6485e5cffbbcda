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

-- 002 基础数据导出 (frmDataOutput)

