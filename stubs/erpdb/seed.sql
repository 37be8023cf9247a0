-- Sample ERP database of the stand-in (stubs/erpdb/server.py): tables, sample data, and the
-- statement(s) of each @type of the two stored procedures (proc_sql; ';' separates statements).

CREATE TABLE enterprise (ErpEntId TEXT PRIMARY KEY, EntName TEXT, Secret TEXT, AppKey TEXT, EntId TEXT, RefEntId TEXT);
CREATE TABLE partner (ErpEntId TEXT, dwbh TEXT, dwmch TEXT, EntId TEXT DEFAULT '', RefEntId TEXT DEFAULT '');
CREATE TABLE bill (BillCode TEXT, djbs TEXT, ErpEntId TEXT, BillType TEXT, BillTime TEXT, dwbh TEXT,
    OperIcName TEXT DEFAULT '王五', PhysicType TEXT DEFAULT '3', SuperviserCode TEXT DEFAULT '', SuperviserName TEXT DEFAULT '',
    CancelReasonCode TEXT DEFAULT '', CancelReasonDes TEXT DEFAULT '', ExecuterCode TEXT DEFAULT '', ExecuterName TEXT DEFAULT '',
    ReturnReasonCode TEXT DEFAULT '', ReturnReasonDes TEXT DEFAULT '', WarehouseId TEXT DEFAULT 'CK01',
    ass_ent_id TEXT DEFAULT '', ass_ref_ent_id TEXT DEFAULT '', dis_ent_id TEXT DEFAULT '', dis_ref_ent_id TEXT DEFAULT '',
    drug_list_json TEXT DEFAULT '', xt_check_code_desc TEXT DEFAULT '', from_address TEXT DEFAULT '', from_bill_code TEXT DEFAULT '',
    from_person TEXT DEFAULT '', order_code TEXT DEFAULT '', to_address TEXT DEFAULT '', to_person TEXT DEFAULT '',
    xt_check_code TEXT DEFAULT '', xt_is_check TEXT DEFAULT '', qu_receivable TEXT DEFAULT '',
    state INTEGER DEFAULT 0, sbbs TEXT DEFAULT '');
CREATE TABLE code (BillCode TEXT, djbs TEXT, ErpEntId TEXT, Code TEXT, WrongCode TEXT DEFAULT 'false', ActDate TEXT DEFAULT '2026-12-01', jhbs TEXT DEFAULT '');
CREATE TABLE hy_in (IN_NO TEXT, djbs TEXT, CORP_CODE TEXT, CREATER TEXT, IN_DATE TEXT, IN_TYPE TEXT, state INTEGER DEFAULT 0);
CREATE TABLE hy_out (INVNO TEXT, djbs TEXT, INVTYPE TEXT, FROMNO TEXT, TONO TEXT, state INTEGER DEFAULT 0);
CREATE TABLE hy_code (djbh TEXT, djbs TEXT, dzjgm TEXT);
CREATE TABLE Company (corpId INTEGER PRIMARY KEY, corpCode TEXT, corpName TEXT, corpType TEXT);
CREATE TABLE proc_sql (proc TEXT, type TEXT, body TEXT);

INSERT INTO enterprise VALUES
    ('E001', '哈尔滨龙江医药有限公司', 'secret001', 'appkey001', 'ENT001', 'REF001'),
    ('E002', '黑龙江北方药业有限公司', 'secret002', 'appkey002', '', '');
INSERT INTO partner (ErpEntId, dwbh, dwmch, EntId, RefEntId) VALUES
    ('E001', 'P01', '哈尔滨人民医院', 'ENT101', 'REF101'),
    ('E001', 'P02', '齐齐哈尔康复药店', '', ''),
    ('E001', 'P03', '牡丹江新特药房', '', ''),
    ('E001', 'P04', '佳木斯医药公司', 'ENT104', 'REF104'),
    ('E002', 'P11', '大庆中心医院', '', '');
INSERT INTO bill (BillCode, djbs, ErpEntId, BillType, BillTime, dwbh, qu_receivable) VALUES
    ('CG001', 'CGRK', 'E001', '采购入库', '2026-12-01 09:30:00', 'P01', '120'),
    ('XS001', 'XSCK', 'E001', '销售出库', '2026-12-02 10:00:00', 'P02', ''),
    ('XS002', 'XSCK', 'E001', '销售出库', '2026-12-02 11:00:00', 'P04', 'x'),
    ('XT001', 'XSTH', 'E001', '销售退回入库', '2026-12-03 08:00:00', 'P01', ''),
    ('ZP001', 'ZPCK', 'E001', '赠品出库', '2026-12-03 09:00:00', 'P01', ''),
    ('CG002', 'CGRK', 'E001', '采购入库', '2026-12-04 14:00:00', 'P03', ''),
    ('CG101', 'CGRK', 'E002', '采购入库', '2026-12-04 15:00:00', 'P11', '');
INSERT INTO code (BillCode, djbs, ErpEntId, Code) VALUES
    ('CG001', 'CGRK', 'E001', '81000000000000000011'),
    ('CG001', 'CGRK', 'E001', '81000000000000000012'),
    ('CG001', 'CGRK', 'E001', 'k'),
    ('XS001', 'XSCK', 'E001', '82000000000000000021'),
    ('XS002', 'XSCK', 'E001', '83000000000000000031'),
    ('XS002', 'XSCK', 'E001', '83000000000000000032'),
    ('XS002', 'XSCK', 'E001', '83000000000000000033'),
    ('ZP001', 'ZPCK', 'E001', '84000000000000000041'),
    ('CG002', 'CGRK', 'E001', '85000000000000000051'),
    ('CG101', 'CGRK', 'E002', '86000000000000000061');
INSERT INTO hy_in VALUES
    ('RK001', 'HYRK', 'HY0001', '张三', '2026-12-01', '采购入库', 0),
    ('RK002', 'HYRK', 'HY0001', '张三', '2026-12-02', '采购入库', 0);
INSERT INTO hy_out VALUES ('CK001', 'HYCK', '销售出库', 'HY0001', 'HY0102', 0);
INSERT INTO hy_code VALUES
    ('RK001', 'HYRK', '87000000000000000071'),
    ('RK001', 'HYRK', '87000000000000000072'),
    ('CK001', 'HYCK', '88000000000000000081');

INSERT INTO proc_sql VALUES
('LJT_MSFX_Auto', '读取企业配置', 'SELECT Secret, AppKey, EntId, RefEntId, ErpEntId FROM enterprise ORDER BY ErpEntId'),
('LJT_MSFX_Auto', '读取企业信息', 'SELECT ErpEntId, EntName FROM enterprise ORDER BY ErpEntId'),
('LJT_MSFX_Auto', '读取单据', 'SELECT b.*, p.dwmch,
    CASE WHEN b.BillType LIKE ''%出库%'' THEN e.EntId ELSE IFNULL(p.EntId, '''') END AS FromUserId,
    CASE WHEN b.BillType LIKE ''%出库%'' THEN IFNULL(p.EntId, '''') ELSE e.EntId END AS ToUserId
    FROM bill b JOIN enterprise e ON e.ErpEntId = b.ErpEntId LEFT JOIN partner p ON p.ErpEntId = b.ErpEntId AND p.dwbh = b.dwbh
    WHERE b.ErpEntId = @erpentid AND b.state = 0 ORDER BY b.BillTime'),
('LJT_MSFX_Auto', '读取监管码', 'SELECT Code, WrongCode, ActDate, BillCode AS CorpOrderID FROM code WHERE BillCode = @djbh AND djbs = @djbs AND ErpEntId = @erpentid'),
('LJT_MSFX_Auto', '上传回写', 'UPDATE bill SET state = 1, sbbs = '''' WHERE BillCode = @djbh AND djbs = @djbs AND ErpEntId = @erpentid'),
('LJT_MSFX_Auto', '上传失败回写', 'UPDATE bill SET state = 2, sbbs = @sbbs WHERE BillCode = @djbh AND ErpEntId = @erpentid'),
('LJT_MSFX_Auto', '未激活回写', 'UPDATE code SET jhbs = ''未激活'' WHERE BillCode = @djbh AND Code = @jgm AND ErpEntId = @erpentid'),
('LJT_MSFX_Auto', '读取单位', 'SELECT dwbh, dwmch FROM partner WHERE ErpEntId = @erpentid AND IFNULL(EntId, '''') = '''' ORDER BY dwbh'),
('LJT_MSFX_Auto', '读取单位手动', 'SELECT dwbh, dwmch FROM partner WHERE ErpEntId = @erpentid ORDER BY dwbh'),
('LJT_MSFX_Auto', '更新编码', 'UPDATE partner SET EntId = @entid, RefEntId = @refentid WHERE dwbh = @dwbh AND ErpEntId = @erpentid'),
('LJT_MSFX_Auto', '读取异常单据', 'SELECT b.BillCode, b.BillType, e.EntName, b.sbbs FROM bill b JOIN enterprise e ON e.ErpEntId = b.ErpEntId WHERE b.state = 2 ORDER BY b.BillCode'),
('LJT_HYJT_Auto', '读取哈药入库', 'SELECT CORP_CODE, CREATER, IN_DATE, IN_NO, IN_TYPE, djbs FROM hy_in WHERE state = 0 ORDER BY IN_NO'),
('LJT_HYJT_Auto', '读取哈药出库', 'SELECT INVTYPE, FROMNO, TONO, INVNO, djbs FROM hy_out WHERE state = 0 ORDER BY INVNO'),
('LJT_HYJT_Auto', '读取哈药码', 'SELECT dzjgm FROM hy_code WHERE djbh = @djbh AND djbs = @djbs'),
('LJT_HYJT_Auto', '哈药上传回写', 'UPDATE hy_in SET state = 1 WHERE IN_NO = @djbh AND djbs = @djbs; UPDATE hy_out SET state = 1 WHERE INVNO = @djbh AND djbs = @djbs');
