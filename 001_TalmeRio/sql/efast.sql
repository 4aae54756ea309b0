-- TalmeRio: schema and seed rows of efast.db (one database per community).
-- Taken from the SQL in src/SqliteFunc*.cs, SqliteFuncSave.cs, FormAdmin.cs and FormViewInCome.ForeignIncomeReports.cs,
-- and from how their callers use the results.
-- Style follows the CREATE TABLE statements in SqliteFunc.FeesSeatsAndTableFixes.cs. Run the whole file once on a new,
-- empty database (after opening it with its password). Plain CREATE TABLE + INSERT only.
-- Dates are TEXT 'yyyy-MM-dd' (or 'yyyy-MM-dd HH:mm:ss' from datetime('now','localtime'));
-- '1911-01-01' is the "no date" value (SqlFunc.TimeToMbi).
-- Money is INTEGER. House area (hs) is REAL.
-- TEXT columns get DEFAULT '' and flag or amount columns get DEFAULT 0, because much of the
-- code calls GetString/GetInt32 without IsDBNull.
-- Every ORDER BY NaturalSort(hhn) needs the connection to register a scalar function
-- NaturalSort(text). It is not built into SQLite.

--------------------------------------------------------------------------------------------
-- 1. Settings
--------------------------------------------------------------------------------------------

-- One row. GetCfgApp() returns >= 16 strings in the order below
-- (GlobalState.Init reads [8],[13],[14],[15]; reports read [0],[2],[3],[9],[11],[12]).
CREATE TABLE cfgapp (
    idx INTEGER NOT NULL UNIQUE,
    ver TEXT DEFAULT 'V1',          -- [0]  edition code; FormHouseAdd: Substring(0,2)=="TT" = test edition (needs >=2 chars)
    sn TEXT DEFAULT '',             -- [1]  serial number
    csub TEXT DEFAULT '',           -- [2]  line printed under "<cmn>管理委員會" on PDF covers
    cmn TEXT DEFAULT '',            -- [3]  community name (title of every report, save sub-folder)
    caddr TEXT DEFAULT '',          -- [4]  meaning unknown
    ctel TEXT DEFAULT '',           -- [5]  meaning unknown
    cfax TEXT DEFAULT '',           -- [6]  meaning unknown
    cmail TEXT DEFAULT '',          -- [7]  meaning unknown
    cmhsize INTEGER DEFAULT 500,    -- [8]  number of households (PublicHouseMax)
    useday TEXT DEFAULT '0',        -- [9]  "1" = day + month settlement, else month only (SaveCfgAppUseDay)
    cnote TEXT DEFAULT '',          -- [10] meaning unknown
    rtitle TEXT DEFAULT '主任委員/財務委員/監察委員', -- [11] signature captions split on '/' (SaveCfgAppRTitle)
    savepath TEXT DEFAULT '',       -- [12] root folder for saved PDFs (CfgSavePath)
    stepno INTEGER DEFAULT 0,       -- [13] setup wizard step; < 50 opens FormTaskMain instead of the menus
    pcarn INTEGER DEFAULT 1000,     -- [14] PublicCarMax
    pbiken INTEGER DEFAULT 1000,    -- [15] PublicBikeMax
    cfgsm1 INTEGER DEFAULT 0,       -- store-payment (711) setup steps 1-4 done flags (GetCfgSM)
    cfgsm2 INTEGER DEFAULT 0,
    cfgsm3 INTEGER DEFAULT 0,
    cfgsm4 INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- One row, no WHERE in its update: the last income number handed out (GetInComeNewIdx).
CREATE TABLE cfgidx (
    idx INTEGER NOT NULL UNIQUE,
    income INTEGER DEFAULT 1,
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Key/value settings, one row per cfgtype. The code uses v1-v15 and b1-b3. v13-v15 are here
-- already, so FixTable3 (which adds them as plain TEXT when missing) finds nothing to do. v16-v20 and b4-b10 are extra room for the 20 store-import cells ('sm5') and
-- the 20 area names ('area').
CREATE TABLE cfgs (
    idx INTEGER NOT NULL UNIQUE,
    cfgtype TEXT NOT NULL,
    v1 TEXT DEFAULT '', v2 TEXT DEFAULT '', v3 TEXT DEFAULT '', v4 TEXT DEFAULT '', v5 TEXT DEFAULT '',
    v6 TEXT DEFAULT '', v7 TEXT DEFAULT '', v8 TEXT DEFAULT '', v9 TEXT DEFAULT '', v10 TEXT DEFAULT '',
    v11 TEXT DEFAULT '', v12 TEXT DEFAULT '', v13 TEXT DEFAULT '', v14 TEXT DEFAULT '', v15 TEXT DEFAULT '',
    v16 TEXT DEFAULT '', v17 TEXT DEFAULT '', v18 TEXT DEFAULT '', v19 TEXT DEFAULT '', v20 TEXT DEFAULT '',
    b1 INTEGER DEFAULT 0, b2 INTEGER DEFAULT 0, b3 INTEGER DEFAULT 0, b4 INTEGER DEFAULT 0, b5 INTEGER DEFAULT 0,
    b6 INTEGER DEFAULT 0, b7 INTEGER DEFAULT 0, b8 INTEGER DEFAULT 0, b9 INTEGER DEFAULT 0, b10 INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Fee settings that take effect from month m. The newest row with m <= month is in force, and
-- rows with m > today are "pending" changes (GetCfgPanelRe*, DelCfgRe*).
-- cfgtype: 'hpay' (v1-v4 house fee per type, b1-b4 fixed-amount flags, b5 decimal rule, b6)
--          'hwash' (b1-b5 own-seat cleaning fee per seat type)
--          'hpseat' (v1-v5 public-seat rent per seat type)
--          'hcoupon' (v1-v12 four prepay tiers of months/amount/rate, b1-b4 with-seat, b5-b8 start flags)
CREATE TABLE cfgsmonth (
    idx INTEGER NOT NULL UNIQUE,
    cfgtype TEXT NOT NULL,
    m TEXT NOT NULL,                -- effective month 'yyyy-MM-01'
    v1 TEXT DEFAULT '', v2 TEXT DEFAULT '', v3 TEXT DEFAULT '', v4 TEXT DEFAULT '', v5 TEXT DEFAULT '',
    v6 TEXT DEFAULT '', v7 TEXT DEFAULT '', v8 TEXT DEFAULT '', v9 TEXT DEFAULT '', v10 TEXT DEFAULT '',
    v11 TEXT DEFAULT '', v12 TEXT DEFAULT '', v13 TEXT DEFAULT '', v14 TEXT DEFAULT '', v15 TEXT DEFAULT '',
    b1 INTEGER DEFAULT 0, b2 INTEGER DEFAULT 0, b3 INTEGER DEFAULT 0, b4 INTEGER DEFAULT 0, b5 INTEGER DEFAULT 0,
    b6 INTEGER DEFAULT 0, b7 INTEGER DEFAULT 0, b8 INTEGER DEFAULT 0, b9 INTEGER DEFAULT 0, b10 INTEGER DEFAULT 0,
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Income categories. idx 1-30 = voucher categories (n=0); idx 1001-1045 = income items, n = the
-- category 1-30 they belong to. idx 1040-1045 are the six base titles (GetInComeKindBase).
CREATE TABLE cfgkind (
    idx INTEGER NOT NULL UNIQUE,    -- explicit keys, no autoincrement
    n INTEGER DEFAULT 0,            -- (mirrors kindlog.n)
    cn TEXT DEFAULT '',
    PRIMARY KEY(idx)
);

-- Snapshot of cfgkind taken for every income pack (pno = incomepack.idx).
CREATE TABLE kindlog (
    idx INTEGER NOT NULL UNIQUE,
    pno INTEGER DEFAULT 0,
    idxsc INTEGER DEFAULT 0,        -- cfgkind.idx; <=30 category, >30 item
    n INTEGER DEFAULT 0,
    cn TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Ten bank accounts, idx 1-10 (rows must exist, code only UPDATEs them).
CREATE TABLE cfgbank (
    idx INTEGER NOT NULL UNIQUE,
    st INTEGER DEFAULT 0,           -- switch 1 (in use)
    st2 INTEGER DEFAULT 0,          -- switch 2 (GetInComeBanksInfo [1])
    bank TEXT DEFAULT '',
    breach TEXT DEFAULT '',         -- branch
    accno TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,         -- balance
    glast INTEGER DEFAULT 0,
    fixtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

CREATE TABLE banklog (
    idx INTEGER NOT NULL UNIQUE,
    pno INTEGER DEFAULT 0,
    bno INTEGER DEFAULT 0,          -- cfgbank.idx
    bank TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,
    logtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

--------------------------------------------------------------------------------------------
-- 2. Households, parking seats, monthly payment state
--------------------------------------------------------------------------------------------

CREATE TABLE housemain (
    idx INTEGER NOT NULL UNIQUE,    -- inserted with explicit idx by the setup import
    area TEXT DEFAULT '',           -- area name (one of the 20 names of cfgs 'area')
    htype INTEGER DEFAULT 1,        -- 0 shop, 1 residence
    hhn TEXT DEFAULT '',            -- household number tag, upper case
    hs REAL DEFAULT 0,              -- floor area (ping)
    usetype INTEGER DEFAULT 0,      -- fee type 0-3 (cfgsmonth hpay v1-v4)
    hplus1 INTEGER DEFAULT 0,
    hplus2 INTEGER DEFAULT 0,
    owner TEXT DEFAULT '',
    addr1 TEXT DEFAULT '',
    addr2 TEXT DEFAULT '',
    bino1 TEXT DEFAULT '', bino2 TEXT DEFAULT '', bino3 TEXT DEFAULT '',
    cta1 TEXT DEFAULT '', ctb1 TEXT DEFAULT '', ctc1 TEXT DEFAULT '', ctd1 TEXT DEFAULT '',  -- contact 1
    cta2 TEXT DEFAULT '', ctb2 TEXT DEFAULT '', ctc2 TEXT DEFAULT '', ctd2 TEXT DEFAULT '',  -- contact 2
    cta3 TEXT DEFAULT '', ctb3 TEXT DEFAULT '', ctc3 TEXT DEFAULT '', ctd3 TEXT DEFAULT '',  -- contact 3
    note TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,         -- balance: <0 arrears (絀額), >0 credit
    tmpgold INTEGER DEFAULT 0,      -- temporary-payment total (UpdateHouseTmpMoney)
    payto TEXT DEFAULT '1911-01-01',  -- management fee paid up to
    payto2 TEXT DEFAULT '1911-01-01',
    n1 TEXT DEFAULT '', n2 TEXT DEFAULT '', n3 TEXT DEFAULT '', n4 TEXT DEFAULT '', n5 TEXT DEFAULT '', -- setup task 11 fields
    sm1 TEXT DEFAULT '', sm2 TEXT DEFAULT '', sm3 TEXT DEFAULT '', sm4 TEXT DEFAULT '', -- store member numbers 1-4
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Household history. hhn here is housemain.idx (not the tag).
-- t: 1,2,6,7,11,14,30 ... (7 = store payment, 14 = edit, 30 = seat rental)
CREATE TABLE houselog (
    idx INTEGER NOT NULL UNIQUE,
    hhn INTEGER DEFAULT 0,
    t INTEGER DEFAULT 0,
    gold INTEGER DEFAULT 0,
    note TEXT DEFAULT '',
    icno INTEGER DEFAULT 0,         -- income.idx
    fake INTEGER DEFAULT 0,         -- 1 = staged with a pending cheque
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Parking seats. own: 0 private (自有), 1 public (公有). t: 0-3 car types
-- (一般平面, 平面子母, 機械升降, 機械循環), 4 motorbike.
CREATE TABLE cfgseat (
    idx INTEGER NOT NULL UNIQUE,
    own INTEGER DEFAULT 0,
    t INTEGER DEFAULT 0,
    sno TEXT DEFAULT '',            -- seat number tag, upper case
    hhn INTEGER DEFAULT -1,         -- housemain.idx, -1 = not rented
    cn TEXT DEFAULT '',             -- renter
    phone TEXT DEFAULT '',
    payto TEXT DEFAULT '1911-01-01',
    payto2 TEXT DEFAULT '1911-01-01',
    stop INTEGER DEFAULT 0,
    hires TEXT DEFAULT '',          -- hire start
    hiree TEXT DEFAULT '',          -- hire end
    c1 TEXT DEFAULT '', c2 TEXT DEFAULT '', c3 TEXT DEFAULT '', c4 TEXT DEFAULT '', c5 TEXT DEFAULT '', c6 TEXT DEFAULT '',
    note TEXT DEFAULT '',
    plus INTEGER DEFAULT 0,         -- extra monthly charge
    sname TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Per-month payment state. t: 0 management fee (keyed by hhn), 1 seat (hhn + sno).
-- pay: 0 open, 1 paid, 3 = months of SmSaveHand's second lists (hArr/carArr/bikeArr); pay2 as given.
CREATE TABLE paymonth (
    idx INTEGER NOT NULL UNIQUE,
    t INTEGER DEFAULT 0,
    hhn INTEGER DEFAULT 0,          -- housemain.idx
    sno INTEGER DEFAULT 0,          -- cfgseat.idx
    m TEXT DEFAULT '',              -- 'yyyy-MM-01'
    pay INTEGER DEFAULT 0,
    pay2 INTEGER DEFAULT 0,
    gold INTEGER DEFAULT 0,
    icno INTEGER DEFAULT 0,         -- income.idx
    pnoi INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

--------------------------------------------------------------------------------------------
-- 3. Income
--------------------------------------------------------------------------------------------

-- Receipts. idx comes from GetInComeNewIdx (max of income, supermain, cfgidx, plus 1).
-- t: 0 management, 1 car, 2 motorbike, 3 other, 6-8 transfer variants, 9 transfer, 711 store.
-- fake=1: pending cheque receipt; ty: 0, 1 confirmed, 5 cheque/meeting discount used, 6.
CREATE TABLE income (
    idx INTEGER NOT NULL UNIQUE,
    t INTEGER DEFAULT 0,
    ano INTEGER DEFAULT 0,          -- 711 = store payment, <100 normal (711 rows rely on the default 0)
    an TEXT DEFAULT '',
    ino INTEGER DEFAULT 0,          -- receipt kind (ino<=1, ino=1 checks)
    iname TEXT DEFAULT '',          -- item name
    vno TEXT DEFAULT '',            -- voucher / pay number
    vtime TEXT DEFAULT '',
    hhn TEXT DEFAULT '',            -- household tag
    hhni INTEGER DEFAULT -1,        -- housemain.idx
    hde INTEGER DEFAULT 0,          -- balance change
    hde2 INTEGER DEFAULT 0,
    hbb INTEGER DEFAULT 0,
    mn TEXT DEFAULT '',
    md TEXT DEFAULT '',             -- comma list of month indexes paid
    mm TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,
    rg TEXT DEFAULT '',             -- meeting discount reference; non-empty makes ty=5
    rm TEXT DEFAULT '',
    tno TEXT DEFAULT '',
    ttime TEXT DEFAULT '',
    ty INTEGER DEFAULT 0,
    fd TEXT DEFAULT '',
    de INTEGER DEFAULT 0,
    dei TEXT DEFAULT '',            -- comma list of meetlog.idx used
    sno TEXT DEFAULT '',
    snoi TEXT DEFAULT '',           -- seat id(s) paid
    note TEXT DEFAULT '',
    addtime TEXT DEFAULT '',
    cs TEXT DEFAULT '',             -- store number
    istmp INTEGER DEFAULT 0,        -- temporary payment (暫收)
    isfin INTEGER DEFAULT 0,
    fake INTEGER DEFAULT 0,
    q INTEGER DEFAULT 0,            -- sort key 1 (10, 20, or the voucher number)
    q2 TEXT DEFAULT '',             -- sort key 2
    pt INTEGER DEFAULT 0,
    pack INTEGER DEFAULT 0,         -- 1 = settled
    pno INTEGER DEFAULT 0,          -- incomepack.idx
    pnoy INTEGER DEFAULT 0,         -- store upload batch (superlog.idx)
    ism INTEGER DEFAULT 0,          -- 1 = reversed
    ish INTEGER DEFAULT 0,
    gtime1 TEXT DEFAULT '', gtime2 TEXT DEFAULT '', gtime3 TEXT DEFAULT '', -- store timestamps
    arpm TEXT DEFAULT '',           -- six comma-separated flags (SqlFunc.GetSMArpMain)
    g1 INTEGER DEFAULT 0, g2 INTEGER DEFAULT 0, g3 INTEGER DEFAULT 0, g4 INTEGER DEFAULT 0,
    g5 INTEGER DEFAULT 0, g6 INTEGER DEFAULT 0, g7 INTEGER DEFAULT 0,        -- fee parts
    m1 TEXT DEFAULT '', m2 TEXT DEFAULT '', m3 TEXT DEFAULT '', m4 TEXT DEFAULT '',
    m5 TEXT DEFAULT '', m6 TEXT DEFAULT '', m7 TEXT DEFAULT '',             -- month text per part
    x1 TEXT DEFAULT '',             -- store checkout time
    x2 TEXT DEFAULT '',
    x3 TEXT DEFAULT '',             -- status text
    x4 INTEGER DEFAULT 0,           -- amount billed
    x5 INTEGER DEFAULT 0,           -- amount received
    ms1 INTEGER DEFAULT 0, ms2 INTEGER DEFAULT 0, ms3 INTEGER DEFAULT 0, ms4 INTEGER DEFAULT 0, ms5 INTEGER DEFAULT 0, -- cleaning fee per seat type
    mp1 INTEGER DEFAULT 0, mp2 INTEGER DEFAULT 0, mp3 INTEGER DEFAULT 0, mp4 INTEGER DEFAULT 0, mp5 INTEGER DEFAULT 0, -- seat fee per type
    n1 VARCHAR(40) DEFAULT '',      -- FixTable1 adds it (no default) when missing; read with IsDBNull
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Month rows staged with a pending (fake) receipt; icno = income.idx.
CREATE TABLE incomefake (
    idx INTEGER NOT NULL UNIQUE,
    icno INTEGER DEFAULT 0,
    t INTEGER DEFAULT 0,
    hhn INTEGER DEFAULT 0,
    sno INTEGER DEFAULT 0,
    m TEXT DEFAULT '',
    pay INTEGER DEFAULT 0,
    gold INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Income settlements (day/month packs). tns=999 marks a month summary; ism=1 means icno holds a
-- comma list of packs merged into this one.
CREATE TABLE incomepack (
    idx INTEGER NOT NULL UNIQUE,
    ns INTEGER DEFAULT 0,           -- receipt count
    n1 INTEGER DEFAULT 0, n2 INTEGER DEFAULT 0, n3 INTEGER DEFAULT 0,
    gs INTEGER DEFAULT 0,           -- total
    gs1 INTEGER DEFAULT 0, gs2 INTEGER DEFAULT 0, gs3 INTEGER DEFAULT 0,
    stime TEXT DEFAULT '',
    etime TEXT DEFAULT '',
    ttime TEXT DEFAULT '',          -- settle date
    tns INTEGER DEFAULT 0,
    icno TEXT DEFAULT '',
    bank INTEGER DEFAULT 0,         -- bank balance at settlement
    bankno TEXT DEFAULT '',
    v1 INTEGER DEFAULT 0, v2 INTEGER DEFAULT 0, v3 INTEGER DEFAULT 0, v4 INTEGER DEFAULT 0, v5 INTEGER DEFAULT 0,
    v6 INTEGER DEFAULT 0, v7 INTEGER DEFAULT 0, v8 INTEGER DEFAULT 0, v9 INTEGER DEFAULT 0, v10 INTEGER DEFAULT 0,
    ism INTEGER DEFAULT 0,
    logtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

--------------------------------------------------------------------------------------------
-- 4. Convenience-store (711) payments
--------------------------------------------------------------------------------------------

-- One row per store payment slip; idx shared with income.idx (SMBeDel deletes both).
CREATE TABLE supermain (
    idx INTEGER NOT NULL UNIQUE,    -- explicit
    hhni INTEGER DEFAULT -1,
    smid TEXT DEFAULT '',
    sm INTEGER DEFAULT 0,           -- -1 = unmatched
    vno TEXT DEFAULT '',            -- pay number
    vtime TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,
    hde INTEGER DEFAULT 0,
    dei INTEGER DEFAULT 0,
    pno INTEGER DEFAULT 0,          -- superlog.idx of the batch that made it
    pnoi INTEGER DEFAULT 0,
    pnoy INTEGER DEFAULT 0,
    pay INTEGER DEFAULT 0,
    ic INTEGER DEFAULT 0,           -- 1 = booked into income
    isk INTEGER DEFAULT 0,
    fixtype INTEGER DEFAULT 0,      -- 1 = hand fix
    rnt TEXT DEFAULT '',
    arpm TEXT DEFAULT '',
    gtime1 TEXT DEFAULT '', gtime2 TEXT DEFAULT '', gtime3 TEXT DEFAULT '',
    g1 INTEGER DEFAULT 0, g2 INTEGER DEFAULT 0, g3 INTEGER DEFAULT 0, g4 INTEGER DEFAULT 0,
    g5 INTEGER DEFAULT 0, g6 INTEGER DEFAULT 0, g7 INTEGER DEFAULT 0,
    m1 TEXT DEFAULT '', m2 TEXT DEFAULT '', m3 TEXT DEFAULT '', m4 TEXT DEFAULT '',
    m5 TEXT DEFAULT '', m6 TEXT DEFAULT '', m7 TEXT DEFAULT '',
    x1 TEXT DEFAULT '', x2 TEXT DEFAULT '', x3 TEXT DEFAULT '',
    x4 INTEGER DEFAULT 0, x5 INTEGER DEFAULT 0,
    snoi TEXT DEFAULT '',
    ms1 INTEGER DEFAULT 0, ms2 INTEGER DEFAULT 0, ms3 INTEGER DEFAULT 0, ms4 INTEGER DEFAULT 0, ms5 INTEGER DEFAULT 0,
    mp1 INTEGER DEFAULT 0, mp2 INTEGER DEFAULT 0, mp3 INTEGER DEFAULT 0, mp4 INTEGER DEFAULT 0, mp5 INTEGER DEFAULT 0,
    logtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- One row per batch: t 1 upload, 2 hand entry, 3 make pay slips, 4 single hand entry.
CREATE TABLE superlog (
    idx INTEGER NOT NULL UNIQUE,    -- explicit, max(idx)+1
    t INTEGER DEFAULT 0,
    smid TEXT DEFAULT '',
    a1 TEXT DEFAULT '',
    gtime1 TEXT DEFAULT '', gtime2 TEXT DEFAULT '', gtime3 TEXT DEFAULT '',
    nt TEXT DEFAULT '',             -- note, prepended to with ||
    cfgs TEXT DEFAULT '',           -- settings snapshot (GetCfgString)
    msg TEXT DEFAULT '',
    aok INTEGER DEFAULT 0,
    logtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Rows of an upload that could not be booked automatically (reviewed in Form711Review).
CREATE TABLE supererr (
    idx INTEGER NOT NULL UNIQUE,
    t INTEGER DEFAULT 0,
    pno INTEGER DEFAULT 0,          -- superlog.idx
    hhni INTEGER DEFAULT -1,
    hhn TEXT DEFAULT '',
    n INTEGER DEFAULT 0,
    ers TEXT DEFAULT '',
    msg TEXT DEFAULT '',
    xls TEXT DEFAULT '',            -- raw spreadsheet row
    bn INTEGER DEFAULT 0,
    smi INTEGER DEFAULT 0,          -- supermain.idx
    fix INTEGER DEFAULT 0,          -- 0 open, 1 fixed, 2 skipped (SM4ReviewCheck / SmSaveSkip)
    logtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

--------------------------------------------------------------------------------------------
-- 5. Owners' meeting discounts (區權會)
--------------------------------------------------------------------------------------------

CREATE TABLE meetmain (
    idx INTEGER NOT NULL UNIQUE,
    cn TEXT DEFAULT '',             -- meeting name (SaveStep1)
    mtime TEXT DEFAULT '',          -- meeting date (SaveStep1)
    v1 TEXT DEFAULT '', v2 TEXT DEFAULT '', v3 TEXT DEFAULT '', v4 TEXT DEFAULT '', -- on-site/proxy amount and months (SaveStep2)
    b1 INTEGER DEFAULT 0, b2 INTEGER DEFAULT 0, -- include cleaning fee flags
    mcount INTEGER DEFAULT 0,       -- months valid 1-18
    n0 INTEGER DEFAULT 0, n1 INTEGER DEFAULT 0, n2 INTEGER DEFAULT 0, -- absent/on-site/proxy counts (RunMakeMeet)
    state INTEGER DEFAULT 0,        -- 0 draft, 1 active
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- One discount per household per meeting; used=1 once a receipt (icno) claims it.
CREATE TABLE meetlog (
    idx INTEGER NOT NULL UNIQUE,
    ino INTEGER DEFAULT 0,          -- meetmain.idx
    hhn INTEGER DEFAULT 0,          -- housemain.idx
    t INTEGER DEFAULT 0,            -- 1 on site, 2 by proxy
    gold INTEGER DEFAULT 0,         -- fixed discount
    m INTEGER DEFAULT 0,            -- months discounted
    note TEXT DEFAULT '',
    used INTEGER DEFAULT 0,
    icno INTEGER DEFAULT 0,
    pnoi INTEGER DEFAULT 0,
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Attendance picks of the meeting being set up (GetMeetHouseAll / SaveMeet / DelMeet).
CREATE TABLE meethouse (
    hhni INTEGER NOT NULL UNIQUE,   -- housemain.idx
    state INTEGER DEFAULT 0,        -- 0 on site, 1 proxy, 2 absent (FormMeeting.hhnStates)
    PRIMARY KEY(hhni)
);

--------------------------------------------------------------------------------------------
-- 6. Vendors (payables/receivables), expenses, deductions
--------------------------------------------------------------------------------------------

-- Vendors. ctype 0 = payable (應付), 1 = receivable (應收). GetComInfo returns
-- [0] idx, [1] ctype, [2..20] = the 19 SaveCompany fields in the column order below.
CREATE TABLE cfgcoms (
    idx INTEGER NOT NULL UNIQUE,
    ctype INTEGER DEFAULT 0,
    cns TEXT DEFAULT '',            -- [0] short name, unique among live rows (GetComCnsCount)
    cman TEXT DEFAULT '',           -- [1] contact 姓名
    tel TEXT DEFAULT '',            -- [2] 電話
    stime TEXT DEFAULT '',          -- [3] contract start
    etime TEXT DEFAULT '',          -- [4] contract end
    fixname TEXT DEFAULT '',        -- [5] 固定支出名/固定收入名 (AutoMakeComOutLays)
    fixgold INTEGER DEFAULT 0,      -- [6] 固定金額
    ptype INTEGER DEFAULT 0,        -- [7] 0 cash, 1 pay slip, 2 transfer, 3 auto debit
    bank TEXT DEFAULT '',           -- [8] 銀行
    breach TEXT DEFAULT '',         -- [9] 分行
    accno TEXT DEFAULT '',          -- [10]
    fullname TEXT DEFAULT '',       -- [11] full name (oldFullName)
    f12 TEXT DEFAULT '', f13 TEXT DEFAULT '', f14 TEXT DEFAULT '', f15 TEXT DEFAULT '', -- [12]-[15] meaning unknown
    email TEXT DEFAULT '',          -- [16]
    f17 TEXT DEFAULT '', f18 TEXT DEFAULT '', -- [17]-[18]
    hide INTEGER DEFAULT 0,
    del INTEGER DEFAULT 0,
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Expense entries. t: 0 simple, 1 vendor, 2 other, 3 subsidy advance. GetOutlayOne layout:
-- [0] idx [1] t [2] cid [3] cn [4] vtime [5] gold [6] rgold [7] sgold [8] ptype [9] cn2 [10] note
-- [11] pack [12] oidx [13] pay (the paid tick) [14] isc [15] isde
CREATE TABLE outlay (
    idx INTEGER NOT NULL UNIQUE,
    t INTEGER DEFAULT 0,
    cid INTEGER DEFAULT 0,          -- cfgcoms.idx
    cn TEXT DEFAULT '',             -- item
    vtime TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,
    rgold INTEGER DEFAULT 0,        -- instalment amount; >0 = instalment
    sgold INTEGER DEFAULT 0,        -- total of the instalment plan
    ptype INTEGER DEFAULT 0,
    cn2 TEXT DEFAULT '',
    note TEXT DEFAULT '',
    target INTEGER DEFAULT 100,     -- 1 / 10 / 100 from SaveOutLay1 arps[10]
    isc INTEGER DEFAULT 0,
    pay INTEGER DEFAULT 0,          -- paid (SetOutlayPay, SetCBalancePay/Get)
    oidx INTEGER DEFAULT 0,         -- main record of an instalment
    pack INTEGER DEFAULT 0,         -- settled (支出結算)
    pno INTEGER DEFAULT 0,          -- outlaypack.idx
    ptime TEXT DEFAULT '',
    isde INTEGER DEFAULT 0,         -- deducted (扣款); FixTable2 adds it when missing
    dno INTEGER DEFAULT 0,          -- outlayedpack.idx; FixTable2 adds it when missing
    dtime INTEGER DEFAULT '',       -- FixTable2 adds it as INTEGER (no default) when missing; holds a date like ptime
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Item lines of an expense (GetOuylayOneNote returns Dictionary<int,string[]>, up to 6 lines).
CREATE TABLE outlaynote (
    idx INTEGER NOT NULL UNIQUE,
    oidx INTEGER DEFAULT 0,         -- outlay.idx
    n INTEGER DEFAULT 0,            -- line number
    cn TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

CREATE TABLE outlaypack (
    idx INTEGER NOT NULL UNIQUE,
    ns INTEGER DEFAULT 0,
    gs INTEGER DEFAULT 0,
    ttime TEXT DEFAULT '',
    icno TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- FixTable2 creates this table (same columns and types as here, SqliteFunc.FeesSeatsAndTableFixes.cs) only when it is
-- missing, so on this schema it creates nothing. RunFixSameData copies outlaypack into it.
CREATE TABLE outlayedpack (
    idx INTEGER NOT NULL UNIQUE,
    ns INTEGER DEFAULT 0,
    gs INTEGER DEFAULT 0,
    ttime INTEGER,                  -- holds a date string like outlaypack.ttime
    icno TEXT,
    PRIMARY KEY(idx AUTOINCREMENT)
);

--------------------------------------------------------------------------------------------
-- 7. Petty cash (零用金) and subsidies (生活補助/預支款)
--------------------------------------------------------------------------------------------

-- GetPCashOne layout: [0] idx [1] t (0-4) [2] no [3] vtime [4] gold [5] note
CREATE TABLE pcash (
    idx INTEGER NOT NULL UNIQUE,
    t INTEGER DEFAULT 0,
    no TEXT DEFAULT '',             -- invoice/receipt number, default "發票"
    vtime TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,         -- negative for refunds
    note TEXT DEFAULT '',
    pack INTEGER DEFAULT 0,
    pno INTEGER DEFAULT 0,          -- pcashpack.idx
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

CREATE TABLE pcashpack (
    idx INTEGER NOT NULL UNIQUE,
    ttime TEXT DEFAULT '',
    pay INTEGER DEFAULT 0,
    ns INTEGER DEFAULT 0,
    gs INTEGER DEFAULT 0,
    surplus INTEGER DEFAULT 0,      -- carried balance (GetPCashLastSurplus)
    quota INTEGER DEFAULT 0,
    icno TEXT DEFAULT '',
    stime TEXT DEFAULT '', etime TEXT DEFAULT '', -- accounting period (GetPdfPCashMain)
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- CheckHaveTableSubsistMain creates these two tables (same columns and types as here,
-- SqliteFunc.FeesSeatsAndTableFixes.cs) only when subsistmain is missing, so on this schema it creates nothing.
CREATE TABLE subsistmain (
    idx INTEGER NOT NULL UNIQUE,
    cn TEXT,
    gold INTEGER DEFAULT 0,
    addtime INTEGER,
    ctime INTEGER,
    state INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

CREATE TABLE subsistpack (
    idx INTEGER NOT NULL UNIQUE,
    oidx INTEGER DEFAULT 0,         -- subsistmain.idx
    ns INTEGER DEFAULT 0,
    gs INTEGER DEFAULT 0,
    ttime INTEGER DEFAULT 0,
    icno TEXT,
    surplus INTEGER DEFAULT 0,
    pay INTEGER DEFAULT 0,
    quota INTEGER DEFAULT 0,
    cash INTEGER DEFAULT 0,
    PRIMARY KEY(idx AUTOINCREMENT)
);

-- Entries of a subsidy account (GetSubsistOne: [0] t [1] no [2] vtime [3] gold/text [4] note [5] pack).
CREATE TABLE subsist (
    idx INTEGER NOT NULL UNIQUE,
    oidx INTEGER DEFAULT 0,         -- subsistmain.idx
    t INTEGER DEFAULT 0,            -- 0-4
    no TEXT DEFAULT '',
    vtime TEXT DEFAULT '',
    gold INTEGER DEFAULT 0,
    note TEXT DEFAULT '',
    pack INTEGER DEFAULT 0,
    pno INTEGER DEFAULT 0,          -- subsistpack.idx
    oino INTEGER DEFAULT 0,         -- outlay.idx of the advance (SetOutlayPayForSubsits)
    addtime TEXT DEFAULT '',
    PRIMARY KEY(idx AUTOINCREMENT)
);

--------------------------------------------------------------------------------------------
-- 8. Tables read only by PrintInCome1/2/3/4 in FormViewInCome.ForeignIncomeReports.cs (nothing calls them). They use
--    GlobalState.talmerioSqliteConn, which points at the open efast.db, so the tables live here,
--    empty, to let those queries run.
--------------------------------------------------------------------------------------------
CREATE TABLE BillDetailInfo (billCode TEXT, billDate TEXT, roomCode TEXT, accountCode TEXT, accountLV INTEGER,
    brief TEXT, drAmt INTEGER, crAmt INTEGER, billContent TEXT, billUser TEXT, extrastr TEXT);
CREATE TABLE RoomInfo (roomCode TEXT, roomName TEXT, roomArea REAL);
CREATE TABLE AccountInfo (accountCode TEXT, accountName TEXT, nobillFlag TEXT);
CREATE TABLE BillContentInfo (detail TEXT);
CREATE TABLE BillDetailInfo_ReportDetail (紀錄日期 TEXT, 摘要 TEXT, 借方 INTEGER, 貸方 INTEGER, 餘額 INTEGER);

--------------------------------------------------------------------------------------------
-- 9. Seed rows
--------------------------------------------------------------------------------------------

-- cfgapp: one row (GetCfgSM, GetCfgApp, SELECT cmhsize/pcarn/pbiken read the first row unchecked).
-- cmn (community name) stays empty until the first-run setup or the Excel import sets it.
INSERT INTO cfgapp (idx, ver, cmn, cmhsize, useday, stepno, pcarn, pbiken) VALUES (1, 'V1', '', 500, '0', 0, 1000, 1000);

-- cfgidx: one row (only UPDATEd).
INSERT INTO cfgidx (idx, income) VALUES (1, 1);

-- cfgs rows read without a Read() check.
INSERT INTO cfgs (cfgtype, v1, v2, v3, v4, b1, b2, b3) VALUES ('hameet', '0', '0', '0', '0', 0, 0, 0); -- CfgMeetAcc
INSERT INTO cfgs (cfgtype, v9, v10, v11) VALUES ('sm3', '0', '0', '0');                               -- SMHandFee
INSERT INTO cfgs (cfgtype, b1) VALUES ('sm3hfd', 0);   -- SMHandFeeToDebt would insert it itself
-- One-time migration markers: without them RunFixBug empties supermain/superlog/supererr and
-- RunFixSameData rebuilds outlayedpack on the first call.
INSERT INTO cfgs (cfgtype, b1) VALUES ('fixbug', 1);
INSERT INTO cfgs (cfgtype, b1) VALUES ('fixsame', 1);
-- Proposed rows for the missing getters (each getter should also tolerate a missing row):
INSERT INTO cfgs (cfgtype, v1) VALUES ('nuke', 'A1');  -- GetNukeArp -> GlobalFunc.GetNuke(v1) gives the 9 strings
INSERT INTO cfgs (cfgtype) VALUES ('report');          -- GetLockSuper/GetReport* flags in b1..b9, v1 = NoShowMonths
INSERT INTO cfgs (cfgtype, v1) VALUES ('yearion', '0'); -- GetReportYearIO: v1 mode 0-2, v2 account note
INSERT INTO cfgs (cfgtype) VALUES ('replace');         -- GetReportReplaces/GetPdfReplaces: v1..v7 (7 terms)
INSERT INTO cfgs (cfgtype) VALUES ('mans');            -- GetInComeMainMans: v1..v5
INSERT INTO cfgs (cfgtype) VALUES ('area');            -- GetArea/SetArea: v1..v20
INSERT INTO cfgs (cfgtype, v1) VALUES ('pcquota', '0'); -- SavePCashQuota
INSERT INTO cfgs (cfgtype) VALUES ('meet');            -- GetMeetSetup: v1..v9 (9 slots)
INSERT INTO cfgs (cfgtype) VALUES ('hdiscount');       -- GetCfgPanel6: v1 name, v2 amount, v3 months, b1 flag, b2 rounding
INSERT INTO cfgs (cfgtype) VALUES ('sm4');             -- GetSM4: v1..v7
INSERT INTO cfgs (cfgtype, b1) VALUES ('sm5', 1);      -- GetSM5: v1..v20 cells, b1 = GetSM5XLS
INSERT INTO cfgs (cfgtype) VALUES ('sm6');             -- GetSM6: v1 link, v2 note
INSERT INTO cfgs (cfgtype, v1) VALUES ('sm711', '1');  -- GetSM711: v1 "1" or "2"
INSERT INTO cfgs (cfgtype, v1) VALUES ('smlen', '3');  -- GetSMHouseIDLen (GlobalState.cfgHouseNoMaxLen default 3)

-- cfgsmonth: an 'hpay' row dated on or before every month is required (FeeBoxGetMonth and
-- GetCfgPanel1 read it unchecked). The others are optional but may not hold NULLs once present.
INSERT INTO cfgsmonth (cfgtype, m, v1, v2, v3, v4, b1, b2, b3, b4, b5, b6) VALUES ('hpay', '1911-01-01', '0', '0', '0', '0', 0, 0, 0, 0, 0, 0);
INSERT INTO cfgsmonth (cfgtype, m, b1, b2, b3, b4, b5) VALUES ('hwash', '1911-01-01', 0, 0, 0, 0, 0);
INSERT INTO cfgsmonth (cfgtype, m, v1, v2, v3, v4, v5) VALUES ('hpseat', '1911-01-01', '0', '0', '0', '0', '0');
INSERT INTO cfgsmonth (cfgtype, m, v1, v2, v3, v4, v5, v6, v7, v8, v9, v10, v11, v12)
    VALUES ('hcoupon', '1911-01-01', '0', '0', '10', '0', '0', '10', '0', '0', '10', '0', '0', '10');

-- cfgbank: accounts 1-10 (SaveTaskMainBank / SaveInComeBanksInfo only UPDATE; GetInComeBanksInfo needs keys 1-10).
INSERT INTO cfgbank (idx) VALUES (1),(2),(3),(4),(5),(6),(7),(8),(9),(10);

-- cfgkind: categories 1-30 and items 1001-1045 (FormCfgKind shows and saves exactly these 75 keys).
-- 1040-1045 are the base titles that GetInComeKindBase returns (idx>=1040, at most 6 rows) and that
-- GetPdfYearForIncomes and the monthly report look up by name. n (the category 1-30 an item belongs
-- to) starts at 0: FormCfgKind refuses to save a named item until the user gives it a category.
INSERT INTO cfgkind (idx, n, cn) VALUES
    (1, 0, ''), (2, 0, ''), (3, 0, ''), (4, 0, ''), (5, 0, ''), (6, 0, ''), (7, 0, ''), (8, 0, ''), (9, 0, ''), (10, 0, ''),
    (11, 0, ''), (12, 0, ''), (13, 0, ''), (14, 0, ''), (15, 0, ''), (16, 0, ''), (17, 0, ''), (18, 0, ''), (19, 0, ''), (20, 0, ''),
    (21, 0, ''), (22, 0, ''), (23, 0, ''), (24, 0, ''), (25, 0, ''), (26, 0, ''), (27, 0, ''), (28, 0, ''), (29, 0, ''), (30, 0, '');
INSERT INTO cfgkind (idx, n, cn) VALUES
    (1001, 0, ''), (1002, 0, ''), (1003, 0, ''), (1004, 0, ''), (1005, 0, ''), (1006, 0, ''), (1007, 0, ''), (1008, 0, ''), (1009, 0, ''), (1010, 0, ''),
    (1011, 0, ''), (1012, 0, ''), (1013, 0, ''), (1014, 0, ''), (1015, 0, ''), (1016, 0, ''), (1017, 0, ''), (1018, 0, ''), (1019, 0, ''), (1020, 0, ''),
    (1021, 0, ''), (1022, 0, ''), (1023, 0, ''), (1024, 0, ''), (1025, 0, ''), (1026, 0, ''), (1027, 0, ''), (1028, 0, ''), (1029, 0, ''), (1030, 0, ''),
    (1031, 0, ''), (1032, 0, ''), (1033, 0, ''), (1034, 0, ''), (1035, 0, ''), (1036, 0, ''), (1037, 0, ''), (1038, 0, ''), (1039, 0, '');
INSERT INTO cfgkind (idx, n, cn) VALUES
    (1040, 0, '管理費(含清潔費)'),
    (1041, 0, '汽車費'),       -- shown as pdfReplaces[0]; name is a guess
    (1042, 0, '機車費'),       -- shown as pdfReplaces[1]; name is a guess
    (1043, 0, '超商繳款費'),   -- renamed to 超商繳款收入 by GetInComeKindBase
    (1044, 0, '超商手續費'),
    (1045, 0, '其他收入');
