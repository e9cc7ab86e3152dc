-- 数据库结构：服务程序(GALDADEX.Service、GALDADEX.Service.Pub)和消息交流(XXJL)读写的表
-- 在 SQL Server 上直接执行；SQL Server 替身(stubs/SqlServer)启动时也执行它

-- 系统设置：id = '包含短信模块' 的 state 为 Y 时启动手机查询服务
create table flow_set (
    id nvarchar(50) not null primary key,
    name nvarchar(50) null,
    state nvarchar(10) null,
    memo nvarchar(500) null
);

-- 帐套
create table dinner (
    database_id nvarchar(20) not null primary key,
    dbsign nvarchar(10) null
);

create table dbinfo (
    database_id nvarchar(20) not null primary key,
    Sign nvarchar(10) null
);

-- 操作员与权限
create table operator (
    operator_id nvarchar(20) not null primary key,
    operator_name nvarchar(50) null,
    dm nvarchar(20) null,
    select_code nvarchar(50) null,
    sign nvarchar(10) null
);

create table sysFunc (
    function_id nvarchar(50) not null primary key,
    function_name nvarchar(100) null
);

create table operator_function (
    operator_id nvarchar(20) not null,
    function_id nvarchar(50) not null,
    auth_right nvarchar(1) null,
    primary key (operator_id, function_id)
);

-- 流水号(p_Ins_No)：每种编号的当前号
create table ins_no (
    ins_name nvarchar(20) not null primary key,
    cur_no int not null
);

-- 手机查询：模板、查询记录、收到的短信、待发短信
create table sms_cxmb (
    mb_id nvarchar(20) not null primary key,
    mb_code nvarchar(20) not null,
    mb_gs nvarchar(500) null,
    cx_sql nvarchar(max) null
);

create table sms_cxjl (
    jlid nvarchar(20) not null primary key,
    cx_code nvarchar(20) null,
    mb_id nvarchar(20) null,
    call_num nvarchar(500) null,
    rec_num nvarchar(500) null,
    sms_content nvarchar(max) null,
    reply nvarchar(max) null,
    reply_date datetime null,
    rec_date datetime null
);

create table sms_receive (
    sr_id nvarchar(20) not null primary key,
    phone nvarchar(20) null,
    receive_code nvarchar(20) null,
    content nvarchar(max) null,
    receive_date datetime null,
    isqry nvarchar(1) null
);

create table sms (
    sms_id nvarchar(20) not null primary key,
    sms_date datetime null,
    content nvarchar(max) null,
    opr nvarchar(20) null,
    up_status nvarchar(1) null,
    sendtype int null
);

create table sms_detail (
    sd_id nvarchar(20) not null primary key,
    sms_id nvarchar(20) not null,
    code nvarchar(20) null
);

-- 消息交流：消息、附件、附件内容、查看者、接收组及成员
create table InfoRecord (
    InfoId nvarchar(20) not null primary key,
    FsrId nvarchar(20) null,
    FsDate datetime null,
    InfoContent nvarchar(max) null,
    FontCharSet nvarchar(24) null,
    FontSize nvarchar(12) null,
    FontColor numeric(20, 0) null
);

create table InfoRecordFile (
    FId nvarchar(20) not null primary key,
    InfoId nvarchar(20) not null,
    FName nvarchar(200) null
);

create table InfoRecordFileBlob (
    FName nvarchar(200) not null primary key,
    FBlob varbinary(max) null,
    FLength numeric(20, 0) null
);

create table InfoReader (
    JlId int identity(1, 1) not null primary key,
    InfoId nvarchar(20) not null,
    CkrId nvarchar(20) not null,
    IsRead nvarchar(1) null
);

create table ReaderGroup (
    GroupId nvarchar(20) not null primary key,
    GroupName nvarchar(50) null,
    OperatorId nvarchar(20) null,
    DSort int null
);

create table ReaderGroupMen (
    JlId int identity(1, 1) not null primary key,
    GroupId nvarchar(20) not null,
    OperatorId nvarchar(20) not null
);
