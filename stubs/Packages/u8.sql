-- Stand-in for a UFIDA U8 (FTYPE 3) database: the tables the ERP looks codes up in, a few rows.
CREATE TABLE department (cDepCode VARCHAR(12) PRIMARY KEY, cDepName VARCHAR(50));
CREATE TABLE Person (cPersonCode VARCHAR(20) PRIMARY KEY, cPersonName VARCHAR(40));
CREATE TABLE Customer (cCusCode VARCHAR(20) PRIMARY KEY, cCusName VARCHAR(98));
CREATE TABLE Vendor (cVenCode VARCHAR(20) PRIMARY KEY, cVenName VARCHAR(98));
CREATE TABLE Inventory (cInvCode VARCHAR(60) PRIMARY KEY, cInvName VARCHAR(255), cInvStd VARCHAR(255));
CREATE TABLE code (ccode VARCHAR(40) PRIMARY KEY, ccode_name VARCHAR(100), bend INTEGER);

INSERT INTO department VALUES ('01', '采购部');
INSERT INTO department VALUES ('02', '销售部');
INSERT INTO Person VALUES ('001', '张三');
INSERT INTO Person VALUES ('002', '李四');
INSERT INTO Customer VALUES ('K01', '仁和医院');
INSERT INTO Customer VALUES ('K02', '人民药房');
INSERT INTO Vendor VALUES ('01.001', '华北医药公司');
INSERT INTO Vendor VALUES ('02', '康泰药业');
INSERT INTO Inventory VALUES ('1.01', '阿莫西林', '0.25g*24');
INSERT INTO Inventory VALUES ('1.02', '板蓝根颗粒', '10g*20');
INSERT INTO code VALUES ('2202', '应付账款', 1);
INSERT INTO code VALUES ('1122', '应收账款', 1);

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)
-- 档案导出写的列: 简称、分类、地址, 商品的税率与存货分类(InventoryClass)
ALTER TABLE Vendor ADD COLUMN cVenAbbName VARCHAR(60);
ALTER TABLE Vendor ADD COLUMN cDCCode VARCHAR(12);
ALTER TABLE Vendor ADD COLUMN cVenAddress VARCHAR(255);
ALTER TABLE Customer ADD COLUMN cCusAbbName VARCHAR(60);
ALTER TABLE Customer ADD COLUMN cCCCode VARCHAR(12);
ALTER TABLE Customer ADD COLUMN cCusAddress VARCHAR(255);
ALTER TABLE Inventory ADD COLUMN iTaxRate DECIMAL(5,2);
ALTER TABLE Inventory ADD COLUMN cInvCCode VARCHAR(12);
CREATE TABLE InventoryClass (cInvCCode VARCHAR(12) PRIMARY KEY, cInvCName VARCHAR(255));
INSERT INTO InventoryClass VALUES ('01', '药品');

