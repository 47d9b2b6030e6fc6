-- xmbuy database (SQL Server): the old category tables that updatetype.aspx reads
CREATE TABLE [xlb] (xlbid int IDENTITY(1,1) PRIMARY KEY, lbid int)
GO
CREATE TABLE [slb] (slbid int IDENTITY(1,1) PRIMARY KEY, xlbid int)
GO
INSERT INTO xlb (xlbid, lbid) VALUES (34, 33)
GO
