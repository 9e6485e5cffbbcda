-- Stand-in for the UFIDA U8+ account behind its OpenAPI (FTYPE 16; reached through stubs/FinanceServer, ToAccount=u8api): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)
-- 供应商、客户、部门: OpenAPI 的档案导入写入
CREATE TABLE Vendor (cVenCode VARCHAR(20) PRIMARY KEY, cVenName VARCHAR(98));
CREATE TABLE Customer (cCusCode VARCHAR(20) PRIMARY KEY, cCusName VARCHAR(98));
CREATE TABLE Department (cDepCode VARCHAR(12) PRIMARY KEY, cDepName VARCHAR(50));
INSERT INTO Vendor VALUES ('01.001', '华北医药公司');

