-- TalmeRio: community registry, <exe>/db/dbmain.db (opened with the same password as efast.db).
-- It cannot live inside efast.db: FormDbOpt lists the communities before any efast.db is opened.
-- Used by the missing GetDbList, DbMainGetDb, DbMainFixSn, DbMainUpdateLastDb, MutiDbAdd,
-- InitOpt and RestoreDbStart (no existing SQL reads it; the layout follows their callers).
-- GetDbList row = [0] idx, [1] dbno, [2] sn, [3] cn, [4] state. DbMainGetDb(n) = [0] sn, [1] hc.
-- Style follows the CREATE TABLE statements in SqliteFunc.FeesSeatsAndTableFixes.cs. Run once on a new, empty database.
CREATE TABLE dbmain (
    idx INTEGER NOT NULL UNIQUE,
    dbno INTEGER DEFAULT 0,     -- position 1..n; also SqliteFunc.cfgDbNo and the log/xls/pdf sub-folder
    sn TEXT DEFAULT '',         -- serial number (序號)
    hc TEXT DEFAULT '',         -- device/licence code passed to ATLock.CheckNetTool (編號)
    cn TEXT DEFAULT '',         -- community name
    state INTEGER DEFAULT -1,   -- FormDbOpt: -1 待連線, 0 待驗證, 1 生效中 (< -1 hidden);
                                -- FormAdmin: -3 序號異常, -2 停用, -1 到期不可用, 0 到期可用, 1 正常
    lastdb INTEGER DEFAULT 0,   -- 1 = the community opened last (DbMainUpdateLastDb)
    lasttime TEXT DEFAULT '',
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Position 1 always exists: FormAdmin reads DbMainGetDb(1) for its server calls and refuses to
-- change it ("不可以修位置1"). lastdb stays 0 until FormMain has fully loaded a community
-- (DbMainUpdateLastDb), so a first start shows the community menu.
INSERT INTO dbmain (dbno, sn, hc, cn, state, lastdb, addtime) VALUES (1, '', '', '', -1, 0, datetime('now', 'localtime'));
