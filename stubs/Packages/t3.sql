-- Stand-in for a UFIDA T3 (FTYPE 14) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)
-- 供应商、客户、存货(与存货分类), 档案导出写入
CREATE TABLE Vendor (cVenCode VARCHAR(20) PRIMARY KEY, cVenName VARCHAR(98), cVenAbbName VARCHAR(60), cDCCode VARCHAR(12), cVenAddress VARCHAR(255));
CREATE TABLE Customer (cCusCode VARCHAR(20) PRIMARY KEY, cCusName VARCHAR(98), cCusAbbName VARCHAR(60), cCCCode VARCHAR(12), cCusAddress VARCHAR(255));
CREATE TABLE Inventory (cInvCode VARCHAR(60) PRIMARY KEY, cInvName VARCHAR(255), cInvStd VARCHAR(255), iTaxRate DECIMAL(5,2), cInvCCode VARCHAR(12));
CREATE TABLE InventoryClass (cInvCCode VARCHAR(12) PRIMARY KEY, cInvCName VARCHAR(255));
INSERT INTO Vendor VALUES ('01.001', '华北医药公司', '华北医药公司', NULL, '北京');
INSERT INTO Customer VALUES ('K01', '仁和医院', '仁和医院', NULL, '北京');
INSERT INTO Inventory VALUES ('1.01', '阿莫西林', '0.25g*24', 13, '01');
INSERT INTO InventoryClass VALUES ('01', '药品');

