CREATE TABLE UserInfo (UserID int IDENTITY(1,1) PRIMARY KEY, UserName nvarchar(50) NOT NULL);
CREATE TABLE Structure (ID int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(50) NOT NULL, UserID int);
CREATE TABLE MisPlan (ID int IDENTITY(1,1) PRIMARY KEY, PlanName nvarchar(255), StartTime datetime, EndTime datetime,
  CreateTime datetime, EditeTime datetime, Type int, Inputer nvarchar(50), Department int, Content ntext, Version int, Status int);
CREATE TABLE MisInfo (ID int IDENTITY(1,1) PRIMARY KEY, ProID int, MID int, Title nvarchar(255), Content ntext,
  CreateTime datetime, Type int, Inputer nvarchar(50), Status int NOT NULL DEFAULT 0);
INSERT INTO UserInfo (UserName) VALUES ('admin');
INSERT INTO Structure (Name, UserID) VALUES ('总经办', 1);
