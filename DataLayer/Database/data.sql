-- Base rows of a new database: the version row and the rows whose keys the program names
-- through track.domain.AppIdentifiers. The install runs it batch by batch.

 GO 
INSERT INTO [DBVersion] ([version], [app]) VALUES (N'0', N'time')
 GO 
INSERT INTO [AcademicDegree] ([IdAcademicDegree], [Name], [createdAt]) VALUES (N'775bfa5b-6ecc-43a9-939c-5fc5bdfe3048', N'None', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'de7353cb-864b-47db-b24e-1a89635202f8', N'Approve abences', N'ApproveAbences', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'61ed0096-2d4b-41d9-80b2-4deb185fd59b', N'Approve moviments', N'ApproveMoviments', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'8f312279-58af-4e00-b9da-bffa7b16f488', N'Approve vacations', N'ApproveVacations', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'b9513f3c-2150-47ff-b0c1-4e686872c98b', N'Employees vacations faults', N'EmployeesVacationsFaults', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'b6c5a4e7-ed74-419e-8a22-51f6ec48bb23', N'Expenses approved rejected', N'ExpensesApprovedRejected', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'5155d537-f105-42a8-9de0-4d0b657b62ec', N'Expenses request', N'ExpensesRequest', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'3692500a-5635-435d-8fda-4f985d6f27c1', N'Mark absences', N'MarkAbsences', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'd137b323-3e5b-4d58-8809-b8d213abdab4', N'Mark moviments', N'MarkMoviments', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'e5139006-7d2c-4100-9cfb-6acf32496a17', N'Mark vacations', N'MarkVacations', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [AlertsType] ([IdAlertsType], [Name], [ResourceKey], [createdAt]) VALUES (N'2e54223f-4297-49a5-912e-15e2db08e4f1', N'Unmark vacations', N'UnmarkVacations', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [BreakType] ([IdBreakType], [Name], [createdAt]) VALUES (N'efa0caeb-2cee-461d-8f62-3575af71b6a4', N'Lunch', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [City] ([IdCity], [Name], [createdAt]) VALUES (N'f3c26556-2da2-4558-a971-e7c937310f21', N'Default', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [CostCenter] ([IdCostCenter], [Name], [Code], [createdAt]) VALUES (N'ee23cd09-a4c6-4294-93ea-f63e1ceef87a', N'General', N'0', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Country] ([IdCountry], [Name], [createdAt]) VALUES (N'9043c983-9077-4215-957b-e3387d0cb95d', N'Portugal', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Department] ([IdDepartment], [Name], [Code], [createdAt]) VALUES (N'7d79c88e-8535-436c-9bc8-ea4d690e2a48', N'Company', N'0', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Devices] ([IdDevices], [Name], [Enable], [Number], [Type], [IdCostCenter], [IdCostCenterAffectation], [createdAt]) VALUES (N'da5ba9ba-6df3-438c-810f-7b455c2fbcfc', N'System', 1, 0, N'10fc3b45-89bc-4a26-b4e1-b0e9a5ab7a3f', N'ee23cd09-a4c6-4294-93ea-f63e1ceef87a', N'ee23cd09-a4c6-4294-93ea-f63e1ceef87a', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'10fc3b45-89bc-4a26-b4e1-b0e9a5ab7a3f', N'Device', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'107af8eb-731c-47aa-9551-473614cb5e66', N'Anviz', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'8acf19d1-fff3-4930-b8f8-20ab61ebbe76', N'AnvizT50', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'ab1693b7-baa5-4eae-95fd-d7ef024841a5', N'Mobile', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'4f8587fd-9c46-49f1-af51-47deeb53a146', N'Suprema2', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'0949b28a-3d55-4bad-9a77-bdd79a5984eb', N'SupremaBioEntry', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'1118e356-b601-4a0f-9799-14828bad82de', N'SupremaBioEntryW', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'be894f81-48d9-48a0-a293-0d0ea29c1540', N'SupremaBiolite', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'8903dbbf-602c-423c-b4a4-2ac4ef5ee969', N'SupremaBiostation', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'a578582b-a27e-405f-8542-77f403db5ab0', N'SupremaBiostation2', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'a0eba136-eff2-4451-aa10-f289570ce0b9', N'SupremaDStation', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'a985b51d-2741-44a2-8a7b-1b4c9308dc63', N'SupremaFacestation', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'9da38650-85b9-488d-9303-4d7821ee55a5', N'SupremaXPass', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'1867c052-aff2-4d77-a16b-245d5cbf909f', N'SupremaXPassSlim', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'bfb02ab8-d8f4-420f-9395-f0abd6fc6e9f', N'SupremaXStation', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'd94d8d3d-3e81-4937-ad5a-e81d11c71935', N'T53', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'4816c8dc-46c8-45a6-b535-153cc56fd333', N'T58', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'f255e957-7a5b-4882-a29e-67b58eda6448', N'TA50', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'b7ea7a7c-1500-49b9-85db-fd072017e64a', N'Virdi', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'46bca3a8-0359-4b94-96d2-8c4e4ab4722b', N'ZKBio', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'00b4c0e3-d8d1-4ccc-b9e7-1890fdaf17fb', N'ZKBioRFID', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'9d16402e-b480-4fa8-b39e-ee99dece1827', N'ZKC3', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'5f1c2804-1e17-4d43-b520-636991b2a6c2', N'ZKInbio', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'927b00e9-f876-41cb-b0e0-52ab0a931730', N'ZKRFID', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'5b6f901c-25fd-4ccd-90cf-66b76f917a58', N'ZKWorkCode', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'95722efe-2c32-43ac-b25e-2684019003ab', N'ZKiClock', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'0bf172e2-1be4-4e67-bb74-61ff4157533a', N'ZKiClockWorkCode', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'26aea261-78f4-4ae7-a7fc-2bc2b42c156d', N'ZKiFace', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [DeviceTypes] ([IdDeviceTypes], [Name], [createdAt]) VALUES (N'21114e79-4f97-4d53-b042-40b14829814b', N'ZkUniversal', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Doors] ([IdDoors], [createdAt]) VALUES (N'4aa182ad-8f7f-4eab-b901-eef48fd1c892', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Employees] ([IdEmployees], [Name], [Number], [IdDepartment], [Enable], [TypeOfApproval], [createdAt]) VALUES (N'd996a00a-946e-438e-8bb7-79f608f9d165', N'Administrator', 0, N'7d79c88e-8535-436c-9bc8-ea4d690e2a48', 1, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [ExceptionTypes] ([IdExceptionTypes], [createdAt]) VALUES (N'c7f2ab34-afbd-461b-b5de-b5fbbfd877f1', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [ExportModelGroups] ([Id], [Name], [createdAt]) VALUES (N'16bbce18-5529-48cf-a58d-6968a88650ad', N'Artsoft', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'e6e8a024-cedf-40e6-8769-6916f9dbd2f9', N'Manager', N'Manager', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'614d42ac-e9a4-4650-87a5-9933f1c39b5e', N'Total', N'Total', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'4f8edb95-00be-44d8-a9e0-19180a6a8a58', N'timetrackPortalAbsencesRead', N'Timetrack portal absences read', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'c2251558-dc88-4a55-ae52-22c88aff9295', N'timetrackPortalConfigurationsChangePassword', N'Timetrack portal configurations change password', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'3a8ab0d4-a8d4-46f3-a3e2-7773771addba', N'timetrackPortalContactList', N'Timetrack portal contact list', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'ba2bc58c-ace5-431b-8e90-af92cc6ec439', N'timetrackPortalDashboard', N'Timetrack portal dashboard', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'a196deae-f6c4-42d0-b3ae-64d03b2de426', N'timetrackPortalDayResume', N'Timetrack portal day resume', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'b675ddf9-671f-42dc-bcac-42a02bdd05a9', N'timetrackPortalMaterialRequisition', N'Timetrack portal material requisition', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'4009baf7-b951-45ac-b328-bf88af1b14e1', N'timetrackPortalMonthResume', N'Timetrack portal month resume', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'f51215ba-d1be-4bbf-bb38-8ea9a33cd712', N'timetrackPortalMovimentsDelete', N'Timetrack portal moviments delete', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'e9dcbf25-5cff-4106-8e4c-e9fdb57557da', N'timetrackPortalMovimentsRead', N'Timetrack portal moviments read', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'3a904e55-6234-47b2-ab41-a4ecf770c183', N'timetrackPortalMovimentsUpdate', N'Timetrack portal moviments update', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'be658893-39f0-4289-b78d-25aaef9cbed0', N'timetrackPortalMovimentsUpdateDeleteMoviment', N'Timetrack portal moviments update delete moviment', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'669f8ca8-b25e-41c4-9bd1-af760b2a5acb', N'timetrackPortalMovimentsUpdateEditMovimentChangeParameters', N'Timetrack portal moviments update edit moviment change parameters', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'443400d5-e09e-46c6-9248-6c09e1f0254b', N'timetrackPortalServiceScales', N'Timetrack portal service scales', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'94e9a2a2-25a5-4673-8061-3c25e8f91c59', N'timetrackPortalTrackingRequests', N'Timetrack portal tracking requests', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Functions] ([IdFunctions], [Name], [Description], [createdAt]) VALUES (N'8f762028-f4d8-4bac-ac7b-9a190c79636a', N'timetrackPortalVacationsRead', N'Timetrack portal vacations read', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsDirection] ([IdMovimentsDirection], [NameMovimentsDirection], [createdAt]) VALUES (N'b97aaf6e-461c-4806-97be-856c9cf4011e', N'Entry exit', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsDirection] ([IdMovimentsDirection], [NameMovimentsDirection], [createdAt]) VALUES (N'121e1ca4-3a88-437b-9148-7114fd57bffc', N'Exit', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'4541fb2b-50ee-4953-8d9b-e109b541ed05', N'Access allowed', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'2859c5c9-0fbd-483f-9180-29138459069b', N'Access denied', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'548077e4-960c-426e-b657-70add6ed1d96', N'Access granted', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'761d6773-1674-4d97-9441-f035e5d7c38d', N'3 Entry after break', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'24052096-0e7e-4350-beb8-4b4eb883103f', N'Entry after exterior work', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'69de2a93-1ecd-468f-9a8f-4c94982fed0a', N'Entry extra hours', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'cfdd1eaf-7899-408f-850d-da74f7ed5119', N'1 Entry work', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'e7b5016a-715b-466c-bf7d-ad1c310b07a4', N'Exit extra hours', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'fcbd1f0e-724c-4e8d-81ae-d343f1e48843', N'2 Exit for break', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'19b7fdb4-d833-4408-aec0-915c2736b10e', N'Exit to exterior work', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'9a0cd342-5b11-4b87-a088-d99fc0388c50', N'4 Exit work', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'b7593879-6232-4582-9b75-ed0905bcda97', N'Not classified', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'2a2b85d8-d98d-4258-82dd-5b952ba11f11', N'Task start', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [MovimentsType] ([IdMovimentsType], [Name], [createdAt]) VALUES (N'84f09db9-8b78-4aae-8ef4-ecb39380a1c4', N'Task stop', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Nationality] ([IdNationality], [Name], [createdAt]) VALUES (N'485689d6-eae9-41af-b33c-4f372abde68d', N'Portuguese', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Profile] ([IdProfile], [Name], [Code], [Enabled], [createdAt]) VALUES (N'0ff931e0-454e-488f-9a60-46b4d8d83497', N'Default', N'0', 1, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Reasons] ([IdReasons], [Name], [Code], [Abbreviation], [CountAbsenteeism], [CountToEffectiveHours], [BackColor], [TextColor], [createdAt]) VALUES (N'b9a44701-9830-4cbe-bfa3-ac9691765841', N'Early exit', N'EARLYEXIT', N'EE', 1, 0, N'#FF0000', N'#FFFFFF', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Reasons] ([IdReasons], [Name], [Code], [Abbreviation], [CountAbsenteeism], [CountToEffectiveHours], [BackColor], [TextColor], [createdAt]) VALUES (N'd35a83c0-7f00-4dd6-a722-f28c32580506', N'Fault', N'FAULT', N'FT', 1, 0, N'#FF0000', N'#FFFFFF', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Reasons] ([IdReasons], [Name], [Code], [Abbreviation], [CountAbsenteeism], [CountToEffectiveHours], [BackColor], [TextColor], [createdAt]) VALUES (N'796096cf-f407-47af-9d5a-51452155c957', N'Fault fixed schedule', N'FAULTFIXED', N'FFS', 1, 0, N'#FF0000', N'#FFFFFF', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Reasons] ([IdReasons], [Name], [Code], [Abbreviation], [CountAbsenteeism], [CountToEffectiveHours], [BackColor], [TextColor], [createdAt]) VALUES (N'f9eb176f-f460-4f30-a296-d485089947ee', N'Hours balance', N'HOURSBALAN', N'HB', 0, 0, N'#FF0000', N'#FFFFFF', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Reasons] ([IdReasons], [Name], [Code], [Abbreviation], [CountAbsenteeism], [CountToEffectiveHours], [BackColor], [TextColor], [createdAt]) VALUES (N'3c4fb776-7cb4-4cf4-aa5b-572f241c0500', N'Late', N'LATE', N'LT', 1, 0, N'#FF0000', N'#FFFFFF', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Reasons] ([IdReasons], [Name], [Code], [Abbreviation], [CountAbsenteeism], [CountToEffectiveHours], [BackColor], [TextColor], [createdAt]) VALUES (N'1327e697-c681-459d-a78c-06b9a410fd09', N'Month absence', N'MONTHABSEN', N'MA', 1, 0, N'#FF0000', N'#FFFFFF', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Roles] ([IdRoles], [Name], [IsAdmin], [createdAt]) VALUES (N'37f3e563-9f37-4df9-9a59-27e3ac3ec220', N'Admin', 1, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Roles] ([IdRoles], [Name], [IsAdmin], [createdAt]) VALUES (N'be8ddb74-661d-4802-9ffa-eb8048a5f598', N'Employee', 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Roles] ([IdRoles], [Name], [IsAdmin], [createdAt]) VALUES (N'11bac0a4-9311-44ed-b9da-35ee621895cc', N'Manager', 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Roles] ([IdRoles], [Name], [IsAdmin], [createdAt]) VALUES (N'e05d7dee-9930-42d1-b8ea-c6df3531bb95', N'Manager absences', 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Roles] ([IdRoles], [Name], [IsAdmin], [createdAt]) VALUES (N'ea9bbc04-94a9-4bd0-a832-b96208028cb2', N'Manager rh', 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Roles] ([IdRoles], [Name], [IsAdmin], [createdAt]) VALUES (N'41ca2598-23c3-4fca-9ddd-b935429eca9b', N'Register manager', 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Schedules] ([IdSchedules], [Name], [Code], [Enabled], [createdAt]) VALUES (N'415b0e28-ab62-41aa-ba37-132b59c3f3a4', N'Without schedule', N'0', 1, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'30ee5c48-d03d-4717-bebe-68dd46668837', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'f49a9c25-b2da-4405-bcc7-6f395ab41f85', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'dac8d030-aa1a-4875-96c5-3c5663a47ff1', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'85c62b45-2a6e-4d00-b577-c303a89ad7af', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'2f01bede-0e8a-4ab7-a501-09f3f42e3d18', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'8b0248b0-92c0-4a53-947d-06f6d5644b32', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'206159b7-1769-40b1-b430-a1fb1a229132', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'273d90a0-4f49-42f2-93ed-7822632e3cd9', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'ff751e12-3931-4a0f-9709-fc82bbf5efe3', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [SystemAuditTypes] ([IdSystemAuditTypes], [createdAt]) VALUES (N'e2d35dd4-f62a-4e27-a89f-f00e08863685', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TaskManagementProfiles] ([IdTaskManagementProfiles], [createdAt]) VALUES (N'f187ebdf-5045-4d98-82d2-cac6bc22546c', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'831f920f-cb3d-444b-aaf1-70689d852fcd', N'AfterLimit', N'After limit', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'6dad2946-023d-4e63-8711-51c3e87923a8', N'Day', N'Day', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'd9ae8e2e-41e2-49a0-8832-68675770c0f8', N'Default', N'Default', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'b559b784-c1d8-427b-9bcd-f6bfdd3bf647', N'FirstExtraHour', N'First extra hour', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'7c9ed8e4-d07f-43a3-ac0c-85f46ef5c5b1', N'FirstExtraHourNight', N'First extra hour night', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'776d7e90-e330-4fd8-87ce-4f6463fff77a', N'Holidays', N'Holidays', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'e0f76b3f-cefa-4b72-b95e-1b5e8e07c185', N'Night', N'Night', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'6563617a-cc2a-4dec-8202-7bf111410e95', N'Nocturnal', N'Nocturnal', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'47072431-4f79-4442-ae04-0e54601b07ab', N'OnDayOff', N'On day off', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'6b5a7eb7-9ef7-45e5-b58d-3f00209f59ca', N'OnDayOffNight', N'On day off night', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'b467c80a-9d87-4548-98a0-babc7fc20b21', N'Saturdays', N'Saturdays', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'7dd7c56a-7a2d-44f9-963a-0bec6efa43d4', N'SecondExtraHour', N'Second extra hour', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'909ad13c-d8a2-4870-9479-c6765580edf4', N'SecondExtraHourNight', N'Second extra hour night', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'3a3e4745-7da2-4b0a-9c11-979fac11f8f1', N'Sundays', N'Sundays', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'5457e4b5-c1d9-433a-a646-45ae906d4fa5', N'ThirdExtraHour', N'Third extra hour', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'e50f86ac-5d24-4e65-a730-7e8663736671', N'UntilLimit', N'Until limit', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'1b8b8af1-e37c-4960-b002-90d20984f670', N'WorkOnHolidays', N'Work on holidays', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'a73030a9-d9bb-4cb4-9724-22a590b9b326', N'WorkOnSaturdays', N'Work on saturdays', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeExtraHours] ([IdTypeExtraHours], [Code], [Description], [Factor], [NumberHours], [IsByPeriod], [createdAt]) VALUES (N'25581ea2-b71b-4830-8276-59363a3baa21', N'WorkOnSundays', N'Work on sundays', 1, 0, 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeHourPackageReals] ([IdTypeHourPackageReals], [createdAt]) VALUES (N'3c795db7-e136-4079-afab-d2befe68294d', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [TypeHourPackageReals] ([IdTypeHourPackageReals], [createdAt]) VALUES (N'a777d9e6-d2a2-4602-9666-3ebe56639b14', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Users] ([IdUsers], [Username], [Password], [Name], [IdEmployees], [Active], [createdAt]) VALUES (N'5dc8475a-b7de-4f26-8c7d-3f12b652e30d', N'admin', N'21232f297a57a5a743894a0e4a801fc3', N'Administrator', N'd996a00a-946e-438e-8bb7-79f608f9d165', 1, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [UsersRoles] ([IdUsersRoles], [IdUsers], [IdRoles], [createdAt]) VALUES (N'0a2c0b9e-5d1f-4c58-9f0e-6a1d2c3b4e01', N'5dc8475a-b7de-4f26-8c7d-3f12b652e30d', N'37f3e563-9f37-4df9-9a59-27e3ac3ec220', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [Users] ([IdUsers], [Username], [Name], [Active], [createdAt]) VALUES (N'6ee3c96d-b0de-41ee-9df9-b22a37f716a6', N'lp', N'LP', 0, N'2000-01-01 00:00:00')
 GO 
INSERT INTO [VacationTypes] ([IdVacationTypes], [createdAt]) VALUES (N'79e64fa2-905e-4bac-91ea-766c4ef4419c', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [VacationTypes] ([IdVacationTypes], [createdAt]) VALUES (N'dcccf956-30fd-4860-95c5-35424eb18a50', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [VacationTypes] ([IdVacationTypes], [createdAt]) VALUES (N'e463def3-8142-4d18-9dde-225ae2ce451e', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [WorkInformation] ([IdWorkInformation], [Name], [createdAt]) VALUES (N'211a2ceb-53da-4e55-8a66-9eb0c16c700b', N'Default', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [WorkInformation] ([IdWorkInformation], [Name], [createdAt]) VALUES (N'91d753ee-33aa-4a7b-82d1-063958368435', N'Extra hours', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [WorkInformation] ([IdWorkInformation], [Name], [createdAt]) VALUES (N'15165703-5d63-4d9c-be9c-c11de0fa1229', N'Incomplet', N'2000-01-01 00:00:00')
 GO 
INSERT INTO [WorkInformation] ([IdWorkInformation], [Name], [createdAt]) VALUES (N'49e9c3af-5baa-4566-8dbf-e2ee429d4ebd', N'Normal', N'2000-01-01 00:00:00')
