-- 003_VELLAVOClass 数据库结构（PostgreSQL）：代码中的 SQL 用到的表。
SET client_min_messages = warning;
-- 重新载入会清空这些表。列类型与导入时按 DataColumn.DataType 判断的类型对应：
-- bigint: System.Int64, double precision: System.Double, varchar: System.String, timestamp: System.DateTime
DROP TABLE IF EXISTS PLU, Ingredients, SaleMessage, ConvertDataItem, MachineManger, UnitWeight;

-- 单品
CREATE TABLE PLU (
    PLUNO bigint PRIMARY KEY,
    Name varchar(100),
    LFCode bigint,
    Code varchar(20),
    UnitPrice double precision,
    WeightUnit bigint,
    Department bigint,
    ShelfTime bigint,
    PackDate timestamp,
    IngredientsNo varchar(2000),
    SaleMsg varchar(2000)
);

-- 配料
CREATE TABLE Ingredients (
    llfcode bigint,
    line bigint,
    totallen bigint,
    Msg varchar(2000),
    id bigint
);

-- 促销信息
CREATE TABLE SaleMessage (
    llfcode bigint,
    lines bigint,
    totallen bigint,
    caption varchar(2000),
    idx bigint
);

-- 导入转换设置的字段（parentid 为转换设置的编号）
CREATE TABLE ConvertDataItem (
    id serial PRIMARY KEY,
    parentid bigint,
    fieldindex bigint,
    fieldname varchar(50),
    exteriorfieldindex bigint,
    expressions bigint,
    fieldvalue varchar(100),
    fieldtype varchar(50)
);

-- 秤（设备）列表
CREATE TABLE MachineManger (
    machineid varchar(20) PRIMARY KEY,
    host varchar(50),
    port bigint,
    baudrate bigint,
    comname varchar(20),
    mode varchar(10),
    Nickname varchar(50),
    DeviceID varchar(50),
    State bigint NOT NULL DEFAULT 0,
    ProtocolType bigint
);

-- 重量单位
CREATE TABLE UnitWeight (
    id bigint PRIMARY KEY,
    caption varchar(20)
);
INSERT INTO UnitWeight (id, caption) VALUES (0, 'kg'), (1, 'g'), (2, '100g'), (3, 'lb'), (4, 'oz'), (5, 'pcs');
