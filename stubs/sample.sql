-- Sample rows for a fresh ERP database (stand-in data, not the product's): run once by the database stand-in
-- after the schema ERP.sql, so that the program can be tried at once.

-- 单据类型定义
INSERT INTO V_Vch(FID, OrderIndex, FType, FTypeName, FName, FSelect, FSelectMX, FTable, FTableMX, FWhere, FWhereParent,
    FWhereMX, FOrder, FFilter, FTableName, FAttachMX, FAttachField, FGroup0, FUPDATEWHERE, FDATEFIELD, FGUID, FGUIDALIAS,
    FSUMFIELDS, FDetailMX, FVch, FDataCenterGuid, IsVisible)
VALUES (1, 1, '01', '采购', '采购入库单',
    'SELECT a.DJBH 单据编号, a.RQ 日期, a.DWMC 单位名称, a.JE 金额', 'SELECT b.SPMC 商品名称, b.SL 数量, b.JE 金额',
    'FROM YW_CGRK a', 'FROM YW_CGRKMX b', 'WHERE 1=1', 'DJBH', 'WHERE 1=1', 'a.DJBH', '', 'YW_CGRK', 0, '', 'DJBH',
    'DJBH', 'RQ', 'DJBH', '单据编号', '金额', 1, 0, '', 1);
INSERT INTO V_Vch(FID, OrderIndex, FType, FTypeName, FName, FSelect, FSelectMX, FTable, FTableMX, FWhere, FWhereParent,
    FWhereMX, FOrder, FFilter, FTableName, FAttachMX, FAttachField, FGroup0, FUPDATEWHERE, FDATEFIELD, FGUID, FGUIDALIAS,
    FSUMFIELDS, FDetailMX, FVch, FDataCenterGuid, IsVisible)
VALUES (2, 2, '02', '销售', '销售出库单',
    'SELECT a.DJBH 单据编号, a.RQ 日期, a.DWMC 单位名称, a.JE 金额', 'SELECT b.SPMC 商品名称, b.SL 数量, b.JE 金额',
    'FROM YW_XSCK a', 'FROM YW_XSCKMX b', 'WHERE 1=1', 'DJBH', 'WHERE 1=1', 'a.DJBH', '', 'YW_XSCK', 0, '', 'DJBH',
    'DJBH', 'RQ', 'DJBH', '单据编号', '金额', 1, 0, '', 1);
INSERT INTO V_Vch(FID, OrderIndex, FType, FTypeName, FName, FSelect, FTable, FWhere, FOrder, FTableName, FGroup0,
    FUPDATEWHERE, FDATEFIELD, FGUID, FGUIDALIAS, FDetailMX, FVch, FDataCenterGuid, IsVisible)
VALUES (3, 3, '03', '资金', '收款单',
    'SELECT a.DJBH 单据编号, a.RQ 日期, a.DWMC 单位名称, a.JE 金额', 'FROM YW_SK a', 'WHERE 1=1', 'a.DJBH', 'YW_SK', 'DJBH',
    'DJBH', 'RQ', 'DJBH', '单据编号', 0, 0, '', 1);
