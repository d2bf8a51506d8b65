INSERT INTO [Country] ([idCountry], [name], [createdAt]) VALUES (N'33c44069-97f9-57d7-b6dd-98139960ccfe', N'Moçambique', GETDATE())
 GO 
INSERT INTO [City] ([idCity], [name], [createdAt]) VALUES (N'34e64f4f-07a3-4723-a660-27a1eef32f0d', N'Maputo', GETDATE())
 GO 
INSERT INTO [Nationality] ([idNationality], [name], [createdAt]) VALUES (N'8eafe371-4091-5048-873f-c5dfc81f58f4', N'Moçambicana', GETDATE())
 GO 
UPDATE [Parameters] SET [value] = N'Africa/Maputo' WHERE [name] = N'GmtTime'
 GO 
