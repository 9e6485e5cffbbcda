-- Stand-in for a Kingdee K3 (FTYPE 2) database: the tables and columns the ERP reads and writes, a few rows.
-- t_item: every base item; FItemClassID 1 客户 2 部门 3 职员 4 物料 8 供应商; FNumber is unique in its class.
CREATE TABLE t_item (
    FItemID INTEGER PRIMARY KEY, FItemClassID INTEGER NOT NULL, FExternID INTEGER, FNumber VARCHAR(80) NOT NULL,
    FParentID INTEGER, FLevel INTEGER, FDetail INTEGER, FName VARCHAR(255), FFullNumber VARCHAR(80),
    FShortNumber VARCHAR(80), FFullName VARCHAR(255),
    UNIQUE (FItemClassID, FNumber)
);
CREATE TABLE t_Supplier (
    FItemID INTEGER PRIMARY KEY, FAddress VARCHAR(255), FBank VARCHAR(255), FTaxNum VARCHAR(50), FPhone VARCHAR(50),
    FTypeID INTEGER, FNumber VARCHAR(80), FName VARCHAR(255), FParentID INTEGER, FShortNumber VARCHAR(80)
);
CREATE TABLE t_Organization (
    FItemID INTEGER PRIMARY KEY, FAddress VARCHAR(255), FBank VARCHAR(255), FTaxNum VARCHAR(50), FPhone VARCHAR(50),
    FName VARCHAR(255), FNumber VARCHAR(80), FParentID INTEGER, FShortNumber VARCHAR(80)
);
CREATE TABLE t_ICItem (
    FItemID INTEGER PRIMARY KEY, FName VARCHAR(255), FModel VARCHAR(255), FNumber VARCHAR(80), FParentID INTEGER,
    FShortNumber VARCHAR(80)
);
CREATE TABLE t_Department (FItemID INTEGER PRIMARY KEY, FNumber VARCHAR(80), FName VARCHAR(255), FHelpCode VARCHAR(50));
CREATE TABLE t_Emp (FItemID INTEGER PRIMARY KEY, FNumber VARCHAR(80), FName VARCHAR(255), FHelpCode VARCHAR(50));
CREATE TABLE t_Account (
    FAccountID INTEGER PRIMARY KEY, FNumber VARCHAR(80), FName VARCHAR(255), FDetail INTEGER, FFullName VARCHAR(255),
    FDelete INTEGER DEFAULT 0, FLevel INTEGER DEFAULT 1, FDC INTEGER DEFAULT 1, FGroupID VARCHAR(10), FHelperCode VARCHAR(50),
    FParentID INTEGER DEFAULT 0, FIsCash INTEGER DEFAULT 0, FIsBank INTEGER DEFAULT 0, FDetailID INTEGER DEFAULT 0
);

INSERT INTO t_item VALUES (1001, 8, -1, '01', 0, 1, 0, '华北地区', '01', '01', '华北地区');
INSERT INTO t_item VALUES (1002, 8, -1, '01.002', 1001, 2, 1, '同仁药材', '01.002', '002', '华北地区_同仁药材');
INSERT INTO t_Supplier VALUES (1002, '北京', '', '', '', 1, '01.002', '同仁药材', 1001, '002');
INSERT INTO t_item VALUES (1003, 1, -1, 'K03', 0, 1, 1, '第三医院', 'K03', 'K03', '第三医院');
INSERT INTO t_Organization VALUES (1003, '', '', '', '', '第三医院', 'K03', 0, 'K03');
INSERT INTO t_item VALUES (1004, 2, -1, '01', 0, 1, 1, '采购部', '01', '01', '采购部');
INSERT INTO t_Department VALUES (1004, '01', '采购部', 'CGB');
INSERT INTO t_item VALUES (1005, 3, -1, '001', 0, 1, 1, '张三', '001', '001', '张三');
INSERT INTO t_Emp VALUES (1005, '001', '张三', 'ZS');
INSERT INTO t_item VALUES (1006, 4, -1, '1', 0, 1, 0, '药品', '1', '1', '药品');
INSERT INTO t_item VALUES (1007, 4, -1, '1.01', 1006, 2, 1, '阿莫西林', '1.01', '01', '药品_阿莫西林');
INSERT INTO t_ICItem VALUES (1007, '阿莫西林', '0.25g*24', '1.01', 1006, '01');
INSERT INTO t_Account (FAccountID, FNumber, FName, FDetail, FFullName, FDC, FGroupID, FHelperCode, FDetailID) VALUES (1, '2202', '应付账款', 1, '应付账款', -1, '201', 'YFZK', 2);
INSERT INTO t_Account (FAccountID, FNumber, FName, FDetail, FFullName, FDC, FGroupID, FHelperCode, FDetailID) VALUES (2, '1122', '应收账款', 1, '应收账款', 1, '101', 'YSZK', 1);

-- 002 财务数据导入 (frmDataImport)
-- 凭证字
CREATE TABLE t_VoucherGroup (FGroupID INTEGER PRIMARY KEY, FName VARCHAR(80));
INSERT INTO t_VoucherGroup VALUES (1, '记');
INSERT INTO t_VoucherGroup VALUES (2, '收');
INSERT INTO t_VoucherGroup VALUES (3, '付');
INSERT INTO t_VoucherGroup VALUES (4, '转');
-- 科目 (t_Account: FDC 1 借 -1 贷, FGroupID 科目类别, FDetailID 核算项目组合) and their 核算项目类别
INSERT INTO t_Account (FAccountID, FNumber, FName, FDetail, FFullName, FDC, FGroupID, FHelperCode, FIsBank) VALUES (3, '1002', '银行存款', 0, '银行存款', 1, '101', 'YHCK', 1);
INSERT INTO t_Account (FAccountID, FNumber, FName, FDetail, FFullName, FLevel, FDC, FGroupID, FHelperCode, FParentID, FIsBank) VALUES (4, '100201', '工商银行', 1, '银行存款_工商银行', 2, 1, '101', 'GSYH', 3, 1);
CREATE TABLE t_ItemClass (FItemClassID INTEGER PRIMARY KEY, FNumber VARCHAR(20), FName VARCHAR(50));
INSERT INTO t_ItemClass VALUES (1, '001', '客户');
INSERT INTO t_ItemClass VALUES (2, '002', '部门');
INSERT INTO t_ItemClass VALUES (3, '003', '职员');
INSERT INTO t_ItemClass VALUES (8, '008', '供应商');
CREATE TABLE t_ItemDetailV (FDetailID INTEGER, FItemClassID INTEGER);
INSERT INTO t_ItemDetailV VALUES (1, 1);
INSERT INTO t_ItemDetailV VALUES (2, 8);
INSERT INTO t_ItemDetailV VALUES (2, 2);

-- 002 基础数据导出 (frmDataOutput)
-- 物料导出写的列
ALTER TABLE t_ICItem ADD COLUMN FDSManagerID INTEGER;
ALTER TABLE t_ICItem ADD COLUMN FForbbitBarcodeEdit INTEGER;
ALTER TABLE t_ICItem ADD COLUMN FAuxInMrpCal INTEGER;
ALTER TABLE t_ICItem ADD COLUMN FOrderDept INTEGER;

-- 001 凭证生成
-- 凭证(由 ERP 的凭证导出): t_Voucher 凭证头(FGroupID 凭证字, FNumber 凭证号, FReference ERP 的凭证编号), t_VoucherEntry 分录(FDC 1 借 0 贷)
CREATE TABLE t_Voucher (
    FVoucherID INTEGER PRIMARY KEY, FDate DATETIME, FYear INTEGER, FPeriod INTEGER, FGroupID VARCHAR(50), FNumber INTEGER,
    FReference VARCHAR(255), FExplanation VARCHAR(255), FAttachments INTEGER, FEntryCount INTEGER, FDebitTotal DECIMAL(28,10),
    FCreditTotal DECIMAL(28,10)
);
CREATE TABLE t_VoucherEntry (
    FVoucherID INTEGER NOT NULL, FEntryID INTEGER NOT NULL, FExplanation VARCHAR(255), FAccountID INTEGER, FDC INTEGER,
    FAmountFor DECIMAL(28,10), FAmount DECIMAL(28,10), FQuantity DECIMAL(28,10), FUnitPrice DECIMAL(28,10), PRIMARY KEY (FVoucherID, FEntryID)
);
INSERT INTO t_Account(FAccountID, FNumber, FName, FDetail) VALUES (102, '1405', '库存商品', 1),
    (103, '222101', '应交增值税', 1), (104, '6001', '主营业务收入', 1);
INSERT INTO t_Account(FAccountID, FNumber, FName, FDetail, FFullName, FLevel, FParentID) VALUES (105, '112201', '第三医院', 1, '应收账款_第三医院', 2, 2);
