-- 最少的数据：帐套、短信模块开关、两个操作员和一个手机查询模板（在 schema.sql 之后执行）

-- 帐套：流水号(p_Ins_No)取它的 dbsign
insert into dinner(database_id, dbsign) values ('Drug', '01');

-- 有此行且 state 为 Y 时启动手机查询服务
insert into flow_set(id, name, state, memo) values ('包含短信模块', '短信模块', 'Y', '');

insert into operator(operator_id, operator_name, dm, select_code, sign) values ('A', '张三', 'A', 'ZS', '01');
insert into operator(operator_id, operator_name, dm, select_code, sign) values ('B', '李四', 'B', 'LS', '02');

-- 查询“代码:CZY,操作员=A”：cx_sql 中的 @czy 换成 A，回答操作员姓名
insert into sms_cxmb(mb_id, mb_code, mb_gs, cx_sql) values ('CZY', 'CZY', '操作员=@czy', 'select isnull(max(operator_name), ''无此操作员'') from operator where operator_id = ''@czy''');
