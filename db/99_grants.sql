-- The seeded administrator is granted every menu.
INSERT INTO tb_UserMenu (UserID, MenuID) SELECT '6a1b3f1e-0c55-4d0e-9a3e-000000000001', MenuID FROM tb_Menu WHERE ParentMenuID IS NOT NULL;
