-- PriteNor ERP: schema and seed data (MariaDB). Loaded into a fresh database `erp`.

CREATE TABLE App (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  Description VARCHAR(500),
  Url VARCHAR(200),
  Sequence INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  Modified DATETIME NOT NULL
);

CREATE TABLE Dept (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ParentId INT NOT NULL DEFAULT 0,
  Name VARCHAR(100) NOT NULL,
  Description VARCHAR(500),
  Sequence INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  Modified DATETIME NOT NULL
);

CREATE TABLE Menu (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AppId INT NOT NULL,
  ParentId INT NOT NULL DEFAULT 0,
  Name VARCHAR(100) NOT NULL,
  Description VARCHAR(500),
  Url VARCHAR(200),
  ResourceCode VARCHAR(200),
  Sequence INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  Modified DATETIME NOT NULL
);

CREATE TABLE Resource (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AppId INT NOT NULL,
  Code VARCHAR(200) NOT NULL,
  Name VARCHAR(100) NOT NULL,
  Description VARCHAR(500),
  Sequence INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  Modified DATETIME NOT NULL
);

CREATE TABLE Role (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  Description VARCHAR(500),
  BeginTime DATETIME NULL,
  EndTime DATETIME NULL,
  Sequence INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  Modified DATETIME NOT NULL
);

CREATE TABLE RoleResource (
  RoleId INT NOT NULL,
  ResourceId INT NOT NULL,
  PRIMARY KEY (RoleId, ResourceId)
);

CREATE TABLE RoleUser (
  RoleId INT NOT NULL,
  UserName VARCHAR(100) NOT NULL,
  PRIMARY KEY (RoleId, UserName)
);

CREATE TABLE User (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DeptId INT NOT NULL DEFAULT 0,
  Name VARCHAR(100) NOT NULL UNIQUE,
  Password VARCHAR(100) NOT NULL,
  RealName VARCHAR(100),
  Email VARCHAR(200),
  Sequence INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  Modified DATETIME NOT NULL
);

-- Seed: the app Erp, a root dept, the admin user, a role holding every resource, a menu per page.
INSERT INTO App (Id, Name, Description, Url, Sequence, Created, Modified)
VALUES (1, 'Erp', 'PriteNor ERP', '/Home/Index', 1, NOW(), NOW());

INSERT INTO Dept (Id, ParentId, Name, Description, Sequence, Created, Modified)
VALUES (1, 0, 'Head Office', 'The root dept', 1, NOW(), NOW());

INSERT INTO User (Id, DeptId, Name, Password, RealName, Email, Sequence, Created, Modified)
VALUES (1, 1, 'admin', 'admin', 'Administrator', 'admin@localhost', 1, NOW(), NOW());

INSERT INTO Resource (AppId, Code, Name, Sequence, Created, Modified)
SELECT 1, CONCAT('Erp.', c.Name, '.', a.Name), CONCAT(c.Name, ' ', a.Name), c.Sequence * 10 + a.Sequence, NOW(), NOW()
FROM (SELECT 'App' AS Name, 1 AS Sequence UNION ALL SELECT 'Dept', 2 UNION ALL SELECT 'Menu', 3
      UNION ALL SELECT 'Resource', 4 UNION ALL SELECT 'Role', 5 UNION ALL SELECT 'User', 6) c
JOIN (SELECT 'Index' AS Name, 1 AS Sequence UNION ALL SELECT 'List', 2 UNION ALL SELECT 'Edit', 3 UNION ALL SELECT 'Delete', 4
      UNION ALL SELECT 'EditResource', 5 UNION ALL SELECT 'ListResource', 6 UNION ALL SELECT 'EditUser', 7 UNION ALL SELECT 'ListUser', 8) a
  ON a.Sequence <= 4 OR c.Name = 'Role'
ORDER BY c.Sequence, a.Sequence;

INSERT INTO Role (Id, Name, Description, Sequence, Created, Modified)
VALUES (1, 'Administrators', 'Holds every resource', 1, NOW(), NOW());

INSERT INTO RoleResource (RoleId, ResourceId) SELECT 1, Id FROM Resource;

INSERT INTO RoleUser (RoleId, UserName) VALUES (1, 'admin');

INSERT INTO Menu (Id, AppId, ParentId, Name, Sequence, Created, Modified)
VALUES (1, 1, 0, 'System', 1, NOW(), NOW());

INSERT INTO Menu (AppId, ParentId, Name, Url, ResourceCode, Sequence, Created, Modified) VALUES
(1, 1, 'Apps', '/App/Index', 'Erp.App.Index', 1, NOW(), NOW()),
(1, 1, 'Depts', '/Dept/Index', 'Erp.Dept.Index', 2, NOW(), NOW()),
(1, 1, 'Menus', '/Menu/Index', 'Erp.Menu.Index', 3, NOW(), NOW()),
(1, 1, 'Resources', '/Resource/Index', 'Erp.Resource.Index', 4, NOW(), NOW()),
(1, 1, 'Roles', '/Role/Index', 'Erp.Role.Index', 5, NOW(), NOW()),
(1, 1, 'Users', '/User/Index', 'Erp.User.Index', 6, NOW(), NOW());
