-- System: users, departments, menus, rights, buttons, log; getdate() and the user_* procedures.
CREATE FUNCTION getdate() RETURNS DATETIME NOT DETERMINISTIC RETURN NOW();

CREATE TABLE tb_Department (
  DepartmentID VARCHAR(36) PRIMARY KEY,
  Department VARCHAR(50) NOT NULL
);

CREATE TABLE tb_User (
  UserID VARCHAR(36) PRIMARY KEY,
  UserName VARCHAR(50) NOT NULL UNIQUE,
  Password VARCHAR(50) NOT NULL,
  RealName VARCHAR(50),
  Sex VARCHAR(10),
  Tel VARCHAR(50),
  DepartmentID VARCHAR(36),
  Department VARCHAR(50),
  IsEnabled VARCHAR(10),
  ErrTimes INT NOT NULL DEFAULT 0,
  LastLoginTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_Menu (
  MenuID VARCHAR(36) PRIMARY KEY,
  MenuName VARCHAR(50) NOT NULL,
  ParentMenuID VARCHAR(36),
  Url VARCHAR(200),
  Sort INT NOT NULL DEFAULT 0
);

CREATE TABLE tb_UserMenu (
  UserID VARCHAR(36) NOT NULL,
  MenuID VARCHAR(36) NOT NULL,
  PRIMARY KEY (UserID, MenuID)
);

CREATE TABLE tb_Buttons (
  ButtonID VARCHAR(36) PRIMARY KEY,
  MenuID VARCHAR(36) NOT NULL,
  ButtonName VARCHAR(50) NOT NULL
);

CREATE TABLE tb_Log (
  ID VARCHAR(36) PRIMARY KEY,
  Op VARCHAR(200),
  Content TEXT,
  CreateTime DATETIME NOT NULL
);

DELIMITER //
CREATE PROCEDURE user_sel(UserName VARCHAR(50), page INT, pagesize INT)
BEGIN
  DECLARE v_skip INT DEFAULT (GREATEST(page, 1) - 1) * pagesize;
  SELECT COUNT(*) FROM tb_User u WHERE u.UserName LIKE CONCAT('%', UserName, '%');
  SELECT u.UserID, u.UserName, u.RealName, u.Sex, u.Tel, u.Department, u.DepartmentID, u.IsEnabled
    FROM tb_User u WHERE u.UserName LIKE CONCAT('%', UserName, '%') ORDER BY u.UserName LIMIT v_skip, pagesize;
END //

CREATE PROCEDURE user_ins(UserID VARCHAR(36), UserName VARCHAR(50), Password VARCHAR(50), RealName VARCHAR(50),
  Sex VARCHAR(10), Tel VARCHAR(50), Department VARCHAR(50), DepartmentID VARCHAR(36), IsEnabled VARCHAR(10),
  MenuList TEXT, opName VARCHAR(36))
BEGIN
  IF EXISTS (SELECT 1 FROM tb_User u WHERE u.UserName = UserName) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '用户名已存在';
  END IF;
  INSERT INTO tb_User (UserID, UserName, Password, RealName, Sex, Tel, Department, DepartmentID, IsEnabled)
    VALUES (UserID, UserName, Password, RealName, Sex, Tel, Department, DepartmentID, IsEnabled);
  INSERT INTO tb_UserMenu (UserID, MenuID) SELECT UserID, m.MenuID FROM tb_Menu m WHERE FIND_IN_SET(m.MenuID, MenuList) > 0;
  INSERT INTO tb_Log (ID, Op, Content, CreateTime) VALUES (UUID(), 'user_ins', CONCAT(opName, ': ', UserName), NOW());
END //

CREATE PROCEDURE user_upd(UserID VARCHAR(36), UserName VARCHAR(50), Password VARCHAR(50), RealName VARCHAR(50),
  Sex VARCHAR(10), Tel VARCHAR(50), Department VARCHAR(50), DepartmentID VARCHAR(36), IsEnabled VARCHAR(10),
  MenuList TEXT, opName VARCHAR(36))
BEGIN
  IF EXISTS (SELECT 1 FROM tb_User u WHERE u.UserName = UserName AND u.UserID <> UserID) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '用户名已存在';
  END IF;
  UPDATE tb_User u SET u.UserName = UserName, u.Password = IF(Password = '', u.Password, Password), u.RealName = RealName,
    u.Sex = Sex, u.Tel = Tel, u.Department = Department, u.DepartmentID = DepartmentID, u.IsEnabled = IsEnabled
    WHERE u.UserID = UserID;
  DELETE FROM tb_UserMenu WHERE tb_UserMenu.UserID = UserID;
  INSERT INTO tb_UserMenu (UserID, MenuID) SELECT UserID, m.MenuID FROM tb_Menu m WHERE FIND_IN_SET(m.MenuID, MenuList) > 0;
  INSERT INTO tb_Log (ID, Op, Content, CreateTime) VALUES (UUID(), 'user_upd', CONCAT(opName, ': ', UserName), NOW());
END //

CREATE PROCEDURE user_del(UserID VARCHAR(36), opName VARCHAR(36))
BEGIN
  DELETE FROM tb_UserMenu WHERE tb_UserMenu.UserID = UserID;
  DELETE FROM tb_User WHERE tb_User.UserID = UserID;
  INSERT INTO tb_Log (ID, Op, Content, CreateTime) VALUES (UUID(), 'user_del', CONCAT(opName, ': ', UserID), NOW());
END //

CREATE PROCEDURE user_department_sel()
BEGIN
  SELECT DepartmentID, Department FROM tb_Department ORDER BY Department;
END //

CREATE PROCEDURE user_menu_sel(UserID VARCHAR(36))
BEGIN
  SELECT MenuID, MenuName FROM tb_Menu WHERE ParentMenuID IS NULL ORDER BY Sort;
  SELECT MenuID, MenuName, ParentMenuID FROM tb_Menu WHERE ParentMenuID IS NOT NULL ORDER BY Sort;
  SELECT um.MenuID FROM tb_UserMenu um WHERE um.UserID = UserID;
END //
DELIMITER ;

INSERT INTO tb_Department (DepartmentID, Department) VALUES ('3c1d2b8e-5f0a-4e7b-9c6d-000000000001', '信息部');
INSERT INTO tb_User (UserID, UserName, Password, RealName, Sex, Tel, DepartmentID, Department, IsEnabled)
  VALUES ('6a1b3f1e-0c55-4d0e-9a3e-000000000001', 'admin', 'admin123', '管理员', '男', '', '3c1d2b8e-5f0a-4e7b-9c6d-000000000001', '信息部', '1');
INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M01', '系统管理', NULL, NULL, 1),
  ('M0101', '用户管理', 'M01', 'User.aspx', 1),
  ('M0102', '日志查询', 'M01', 'LogSearch.aspx', 2);
