-- Injection reports: no tables of their own; their menu rows.
INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M05', '注塑报表', NULL, NULL, 5),
  ('M0501', '日停机', 'M05', 'InjectionDownDay.aspx', 1),
  ('M0502', '月停机', 'M05', 'InjectionDownMonth.aspx', 2),
  ('M0503', '月停机次数', 'M05', 'InjectionDownMonthTimes.aspx', 3),
  ('M0504', '维修记录', 'M05', 'RepairRecord.aspx', 4),
  ('M0505', '换模记录', 'M05', 'ModelChangeRecord.aspx', 5),
  ('M0506', '日材料利用率', 'M05', 'MaterialAvailabilityDay.aspx', 6),
  ('M0507', '月材料利用率', 'M05', 'MaterialAvailabilityMonth.aspx', 7),
  ('M0508', '日合格率', 'M05', 'QualifiedDay.aspx', 8),
  ('M0509', '月合格率', 'M05', 'QualifiedMonth.aspx', 9),
  ('M0510', '产品注塑记录', 'M05', 'ProductionRecords.aspx', 10);
