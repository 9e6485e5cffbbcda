-- Stand-in for a JSP 金算盘 (FTYPE 5, Oracle) database: the tables and columns the ERP reads and writes, a few rows.
-- Customer_seq stands in for the Oracle sequence: Customer_seq.nextval takes LAST_NUMBER + 1.
CREATE TABLE CustomerType (lngCustomerTypeID INTEGER PRIMARY KEY, strCustomerTypeCode VARCHAR(20), strCustomerTypeName VARCHAR(100));
CREATE TABLE Customer (
    lngCustomerID INTEGER PRIMARY KEY, lngCustomerTypeID INTEGER, strCustomerCode VARCHAR(50) NOT NULL UNIQUE,
    strCustomerName VARCHAR(100), strCategory VARCHAR(10), strTaxNO VARCHAR(50), strBillToAddress VARCHAR(255),
    strstartdate VARCHAR(20)
);
CREATE TABLE Customer_seq (LAST_NUMBER INTEGER);
CREATE TABLE department (LNGDEPARTMENTID INTEGER PRIMARY KEY, STRDEPARTMENTCODE VARCHAR(50), STRDEPARTMENTNAME VARCHAR(100));
CREATE TABLE EMPLOYEE (LNGEMPLOYEEID INTEGER PRIMARY KEY, STREMPLOYEECODE VARCHAR(50), STREMPLOYEENAME VARCHAR(100));
CREATE TABLE ITEM (LNGITEMID INTEGER PRIMARY KEY, STRITEMCODE VARCHAR(50), STRITEMNAME VARCHAR(100));

INSERT INTO CustomerType VALUES (1, '01', '往来单位');
INSERT INTO Customer VALUES (1, 1, 'K03', '第三医院', '1', ' ', ' ', '2026-01-01');
INSERT INTO Customer_seq VALUES (1);
INSERT INTO department VALUES (1, '01', '采购部');
INSERT INTO department VALUES (2, '02', '销售部');
INSERT INTO EMPLOYEE VALUES (1, '001', '张三');
INSERT INTO EMPLOYEE VALUES (2, '002', '李四');
INSERT INTO ITEM VALUES (1, '1.01', '阿莫西林');
INSERT INTO ITEM VALUES (2, '1.02', '板蓝根颗粒');

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)

