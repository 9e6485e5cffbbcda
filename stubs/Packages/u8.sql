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
-- 凭证字 (dsign): ISIGNSEQ 序号, CSIGN 凭证字, CTEXT 名称
CREATE TABLE dsign (I_ID INTEGER, ISIGNSEQ INTEGER PRIMARY KEY, CSIGN VARCHAR(8), CTEXT VARCHAR(30));
INSERT INTO dsign VALUES (1, 1, '记', '记账凭证');
INSERT INTO dsign VALUES (2, 2, '收', '收款凭证');
INSERT INTO dsign VALUES (3, 3, '付', '付款凭证');

-- 002 基础数据导出 (frmDataOutput)

