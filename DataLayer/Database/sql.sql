-- Schema of the time-and-attendance database: one table per entity of track.domain, with the
-- columns that the data layer's SQL reads. The install runs it batch by batch.

 GO 
CREATE TABLE [dbo].[Absences] (
    [IdAbsences] uniqueidentifier NOT NULL PRIMARY KEY,
    [Approved] bit NULL,
    [ApprovedBySuperior] bit NULL,
    [Comments] nvarchar(max) NULL,
    [DateOfProccess] datetime2 NULL,
    [EndDate] datetime2 NULL,
    [Hours] int NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IsNew] bit NULL,
    [Justify] nvarchar(max) NULL,
    [Minutes] int NULL,
    [NumberDays] int NULL,
    [Reason] uniqueidentifier NULL,
    [SetBySoftware] bit NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AbsencesJustification] (
    [IdAbsencesJustification] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdAbsences] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [JustificationBytes] varbinary(max) NULL,
    [JustificationName] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AcademicDegree] (
    [IdAcademicDegree] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AccessSchedules] (
    [IdAccessSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Enable] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AccessZonesCapacityLog] (
    [IdAccessZonesCapacityLog] uniqueidentifier NOT NULL PRIMARY KEY,
    [Status] int NULL,
    [ActualCapacity] nvarchar(max) NULL,
    [ActualMaxCapacity] nvarchar(max) NULL,
    [IdAccessZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AccessZonesDevices] (
    [IdAccessZonesDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdAccessZones] uniqueidentifier NULL,
    [IdDevices] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AccessZones] (
    [IdAccessZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Enable] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AccessZoneEmployees] (
    [IdAccessZoneEmployees] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AccessZoneGroups] (
    [IdAccessZoneGroups] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AiEmployeeAllowedSchedule] (
    [IdAiEmployeeAllowedSchedule] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndDate] datetime2 NULL,
    [IdSchedule] uniqueidentifier NULL,
    [StartDate] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AiEmployeeParameters] (
    [IdAiEmployeeParameters] uniqueidentifier NOT NULL PRIMARY KEY,
    [AllowedDays] nvarchar(max) NULL,
    [EndDate] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [MaxConsecutiveOffDays] int NULL,
    [MaxConsecutiveWorkDays] int NULL,
    [MinConsecutiveWorkDays] int NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AiSchedules] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdSchedule] uniqueidentifier NULL,
    [IsManual] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Alarms] (
    [IdAlarms] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Alerts] (
    [IdAlerts] uniqueidentifier NOT NULL PRIMARY KEY,
    [EmployeesBodyTemplate] nvarchar(max) NULL,
    [EmployeesSubjectTemplate] nvarchar(max) NULL,
    [MergeEmailsIntoOne] bit NULL,
    [SendToEmployees] bit NULL,
    [SendToEmployeesSMS] bit NULL,
    [SendToSpecificEmail] nvarchar(max) NULL,
    [SendToSpecificSMS] nvarchar(max) NULL,
    [SendToSuperior] bit NULL,
    [SendToSuperiorSMS] bit NULL,
    [SuperiorBodyTemplate] nvarchar(max) NULL,
    [SuperiorSubjectTemplate] nvarchar(max) NULL,
    [Active] bit NULL,
    [IdAlertType] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AlertsEmail] (
    [IdAlertsEmail] uniqueidentifier NOT NULL PRIMARY KEY,
    [AttachPath] nvarchar(max) NULL,
    [BodyToSend] nvarchar(max) NULL,
    [EmailsToSend] nvarchar(max) NULL,
    [IdEmployeesAlerts] uniqueidentifier NULL,
    [SubjecToSend] nvarchar(max) NULL,
    [DateSend] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AlertsEmailTemplates] (
    [IdAlertsEmailTemplates] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AlertsSMS] (
    [IdAlertsSMS] uniqueidentifier NOT NULL PRIMARY KEY,
    [DateSend] datetime2 NULL,
    [IdEmployeesAlerts] uniqueidentifier NULL,
    [MessageToSend] nvarchar(max) NULL,
    [NumberToSend] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AlertsType] (
    [IdAlertsType] uniqueidentifier NOT NULL PRIMARY KEY,
    [IsTime] bit NULL,
    [Name] nvarchar(max) NULL,
    [ResourceKey] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AppVersions] (
    [IdAppVersions] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Approvals] (
    [IdApprovals] uniqueidentifier NOT NULL PRIMARY KEY,
    [Approved] bit NULL,
    [IdEmployeesWhoApproved] nvarchar(max) NULL,
    [IdGeneral] uniqueidentifier NULL,
    [LevelOfApproval] int NULL,
    [NumberOfApprovals] int NULL,
    [TypeOfApproval] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AptitudeExams] (
    [IdAptitudeExams] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AptitudeExamsEmployee] (
    [IdAptitudeExamsEmployee] uniqueidentifier NOT NULL PRIMARY KEY,
    [ExameDate] datetime2 NULL,
    [ExpirationDate] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdAptitudeExam] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Articles] (
    [IdArticles] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ArticleHistories] (
    [IdArticleHistories] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ArticleTypes] (
    [IdArticleTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AuditLog] (
    [IdAuditLog] uniqueidentifier NOT NULL PRIMARY KEY,
    [Action] nvarchar(max) NULL,
    [ActionDate] datetime2 NULL,
    [App] nvarchar(max) NULL,
    [Browser] nvarchar(max) NULL,
    [Device] nvarchar(max) NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IpAddress] nvarchar(max) NULL,
    [NewValues] nvarchar(max) NULL,
    [OldValues] nvarchar(max) NULL,
    [RecordId] uniqueidentifier NULL,
    [TableName] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AuthenticationPathDevices] (
    [IdAuthenticationPathDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdAuthenticationPath] uniqueidentifier NULL,
    [OrderPath] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[AuthenticationPaths] (
    [IdAuthenticationPaths] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[BioPhoto] (
    [IdBioPhoto] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Breaks] (
    [IdBreaks] uniqueidentifier NOT NULL PRIMARY KEY,
    [Duration] datetime2 NULL,
    [EntryHour] datetime2 NULL,
    [ExitHour] datetime2 NULL,
    [IdSchedules] uniqueidentifier NULL,
    [ProccessTimeAndMovs] bit NULL,
    [StartEntryHour] datetime2 NULL,
    [StartExitHour] datetime2 NULL,
    [StopEntryHour] datetime2 NULL,
    [StopExitHour] datetime2 NULL,
    [BreakType] nvarchar(max) NULL,
    [CountToRemoveLunchHour] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[BreakType] (
    [IdBreakType] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CanteenMenus] (
    [IdCanteenMenus] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CanteenMenuPlates] (
    [IdCanteenMenuPlates] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CanteenMenuReservations] (
    [IdCanteenMenuReservations] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CanteenMovements] (
    [IdCanteenMovements] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CanteenPlates] (
    [IdCanteenPlates] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CanteenPlateTypes] (
    [IdCanteenPlateTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CardProfiles] (
    [IdCardProfiles] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CardTypes] (
    [IdCardTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CareerFunction] (
    [IdCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ChatAttachments] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [FileBytes] varbinary(max) NULL,
    [FileName] nvarchar(max) NULL,
    [FileSize] int NULL,
    [FileType] nvarchar(max) NULL,
    [IdChatMessages] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ChatConversations] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployeeWhoCreated] uniqueidentifier NULL,
    [IsGroup] bit NULL,
    [LastMessageAt] datetime2 NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ChatConversationParticipants] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdChatConversations] uniqueidentifier NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IsAdmin] bit NULL,
    [JoinDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ChatMessages] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdChatConversations] uniqueidentifier NULL,
    [IdEmployeeWhoSent] uniqueidentifier NULL,
    [Content] nvarchar(max) NULL,
    [SendDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ChatMessageReads] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdChatMessages] uniqueidentifier NULL,
    [IdEmployee] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[City] (
    [IdCity] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [IdCareerFunction] uniqueidentifier NULL,
    [IdContract] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CloudServices] (
    [IdCloudServices] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CloudServiceEmployees] (
    [IdCloudServiceEmployees] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdCloudService] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CloudServiceTypes] (
    [IdCloudServiceTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CommandsDevices] (
    [IdCommandsDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [Command] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [IdCommandsDevicesType] uniqueidentifier NULL,
    [IdDevices] uniqueidentifier NULL,
    [IdUsers] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CommandsDevicesTypes] (
    [IdCommandsDevicesTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CompensatoryBreakManualAdjustments] (
    [IdCompensatoryBreakManualAdjustments] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ConstructionCostCenters] (
    [IdConstructionCostCenters] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ConstructionDevices] (
    [IdConstructionDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Constructions] (
    [IdConstructions] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ConstructionEmployees] (
    [IdConstructionEmployees] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Contingent] (
    [IdContingent] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [daysOrHours] int NULL
)
 GO 
CREATE TABLE [dbo].[Contracts] (
    [IdContract] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CostCenter] (
    [IdCostCenter] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CountPeople] (
    [IdCountPeople] uniqueidentifier NOT NULL PRIMARY KEY,
    [RegisterDate] datetime2 NULL,
    [TypeRegister] nvarchar(max) NULL,
    [EntryValue] nvarchar(max) NULL,
    [IdDevices] uniqueidentifier NULL,
    [ExitValue] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[CountPeopleManualValues] (
    [IdCountPeopleManualValues] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Country] (
    [IdCountry] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Department] (
    [IdDepartment] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [Css] nvarchar(max) NULL,
    [IdFather] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceAuthenticationTypes] (
    [IdDeviceAuthenticationTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Devices] (
    [IdDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [Enable] bit NULL,
    [IdCostCenter] uniqueidentifier NULL,
    [IdCostCenterAffectation] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [Number] int NULL,
    [Type] uniqueidentifier NULL,
    [Location] nvarchar(max) NULL,
    [SerialNumber] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [ip] nvarchar(max) NULL,
    [exclusiveTaskDevice] bit NOT NULL DEFAULT 0,
    [isTimeDevice] bit NOT NULL DEFAULT 1,
    [isAccessDevice] bit NOT NULL DEFAULT 0,
    [allMovsTimeAndAccess] bit NOT NULL DEFAULT 0
)
 GO 
CREATE TABLE [dbo].[DeviceInbioAuthorizations] (
    [IdDeviceInbioAuthorizations] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceInbioConfigurations] (
    [IdDeviceInbioConfigurations] uniqueidentifier NOT NULL PRIMARY KEY,
    [DoorName] nvarchar(max) NULL,
    [DoorNumber] nvarchar(max) NULL,
    [IdDevices] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceInbioEvents] (
    [IdDeviceInbioEvents] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceInbioMultiCards] (
    [IdDeviceInbioMultiCards] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceInbioTriggerEvents] (
    [IdDeviceInbioTriggerEvents] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceOpenTimeZones] (
    [IdDeviceOpenTimeZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceRaspberries] (
    [IdDeviceRaspberries] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceRestrictTimeZones] (
    [IdDeviceRestrictTimeZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceSchedules] (
    [IdDeviceSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceSynchronizations] (
    [IdDeviceSynchronizations] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceTickets] (
    [IdDeviceTickets] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceTimeZones] (
    [IdDeviceTimeZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceTypeBrands] (
    [IdDeviceTypeBrands] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceTypes] (
    [IdDeviceTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DeviceTypeModels] (
    [IdDeviceTypeModels] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DiscountResumes] (
    [IdDiscountResumes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Documents] (
    [IdDocuments] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdDocumentsType] uniqueidentifier NULL,
    [IdEmployee] uniqueidentifier NULL,
    [ExpirationDate] datetime2 NULL,
    [Name] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DocumentsType] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Doors] (
    [IdDoors] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DoorSounds] (
    [IdDoorSounds] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[DoorTypes] (
    [IdDoorTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesAlerts] (
    [IdEmployeesAlerts] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdAlerts] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesAutomaticInsOuts] (
    [IdEmployeesAutomaticInsOuts] uniqueidentifier NOT NULL PRIMARY KEY,
    [AccordingToSchedule] int NULL,
    [AddBreakMovements] bit NULL,
    [AddEntryExitMovements] bit NULL,
    [BeginDate] datetime2 NULL,
    [DaysToRepeat] nvarchar(max) NULL,
    [EndDate] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [LastRun] datetime2 NULL,
    [MovimentType] uniqueidentifier NULL,
    [OnlyAddIfHaveMovements] bit NULL,
    [RandomTime] datetime2 NULL,
    [Time] nvarchar(max) NULL,
    [Active] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesBioPhoto] (
    [IdEmployeesBioPhoto] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdBioPhoto] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeCareerFunction] (
    [IdEmployeeCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndDate] datetime2 NULL,
    [IdCareerFunction] uniqueidentifier NULL,
    [IdEmployee] uniqueidentifier NULL,
    [StartDate] datetime2 NULL,
    [IdContract] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesContingent] (
    [IdEmployeesContingent] uniqueidentifier NOT NULL PRIMARY KEY,
    [CalcValues] int NULL,
    [EndDate] datetime2 NULL,
    [FixedValue] real NULL,
    [IdContingent] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [Period] int NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesContingentValues] (
    [IdEmployeesContingentValues] uniqueidentifier NOT NULL PRIMARY KEY,
    [BalanceDays] real NULL,
    [BalanceHours] real NULL,
    [EndDate] datetime2 NULL,
    [StartDate] datetime2 NULL,
    [IdEmployeesContingent] uniqueidentifier NULL,
    [IdContingent] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [usedDays] float NULL,
    [usedHours] float NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeContract] (
    [IdEmployeeContract] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployee] uniqueidentifier NULL,
    [EndDate] datetime2 NULL,
    [IdContract] uniqueidentifier NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesCostCenterAllocation] (
    [IdEmployeesCostCenterAllocation] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [idEmployees] uniqueidentifier NULL,
    [idCostCenter] uniqueidentifier NULL,
    [startDate] datetime2 NULL,
    [endDate] datetime2 NULL,
    [percentage] int NULL,
    [manualChange] bit NULL,
    [automatic] bit NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesCostCenter] (
    [IdEmployeesCostCenter] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdCostCenter] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesDataChanged] (
    [IdEmployeesDataChanged] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [OldValue] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [Approved] bit NULL,
    [IdUsers] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesDependency] (
    [IdEmployeesDependency] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesDocumentsType] (
    [IdEmployeesDocumentsType] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdDocumentsType] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesDoor] (
    [IdEmployeesDoor] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Employees] (
    [IdEmployees] uniqueidentifier NOT NULL PRIMARY KEY,
    [A1] datetime2 NULL,
    [ActiveDirName] nvarchar(max) NULL,
    [AllowAllDocumentsType] bit NULL,
    [AllowAllZones] int NULL,
    [CompanyName] nvarchar(max) NULL,
    [CompanyNumber] nvarchar(max) NULL,
    [Country] uniqueidentifier NULL,
    [DifferentPackageHoursConfigurations] nvarchar(max) NULL,
    [DifferentParameters] nvarchar(max) NULL,
    [DifferentTypeExtraHours] bit NULL,
    [Dislocated] bit NULL,
    [Employee] nvarchar(max) NULL,
    [Enable] bit NULL,
    [FixedCostCenter] bit NULL,
    [Gender] int NULL,
    [HoursPackage] nvarchar(max) NULL,
    [IdCostCenter] uniqueidentifier NULL,
    [IdDepartment] uniqueidentifier NULL,
    [IdentityTicketCity] uniqueidentifier NULL,
    [IgnoreHolidays] bit NOT NULL DEFAULT 0,
    [Initials] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Nationality] uniqueidentifier NULL,
    [Number] int NULL,
    [PassportCountry] uniqueidentifier NULL,
    [Password] nvarchar(max) NULL,
    [PhotoUrl] nvarchar(max) NULL,
    [Profession] nvarchar(max) NULL,
    [RhEmployeeNumber] nvarchar(max) NULL,
    [TypeOfApproval] int NULL,
    [MaritalStatus] nvarchar(max) NULL,
    [City] uniqueidentifier NULL,
    [DeviceNumber] int NULL,
    [Address] nvarchar(max) NULL,
    [CompanyEmail] nvarchar(max) NULL,
    [CompanyMobilePhone] nvarchar(max) NULL,
    [DateBirth] nvarchar(max) NULL,
    [ExitDate] nvarchar(max) NULL,
    [FiscalNumber] nvarchar(max) NULL,
    [IdAcademicDegree] uniqueidentifier NULL,
    [IdentityTicket] nvarchar(max) NULL,
    [IdentityTicketDate] nvarchar(max) NULL,
    [IdProfile] uniqueidentifier NULL,
    [JoinDate] nvarchar(max) NULL,
    [PostalCode] nvarchar(max) NULL,
    [SocialSecurity] nvarchar(max) NULL,
    [BloodType] nvarchar(max) NULL,
    [CompanyPhone] nvarchar(max) NULL,
    [DependenceNumber] nvarchar(max) NULL,
    [EmergencyName1] nvarchar(max) NULL,
    [EmergencyName2] nvarchar(max) NULL,
    [EmergencyPhone1] nvarchar(max) NULL,
    [EmergencyPhone2] nvarchar(max) NULL,
    [Notes] nvarchar(max) NULL,
    [PassportNumber] nvarchar(max) NULL,
    [PersonalEmail] nvarchar(max) NULL,
    [PersonalHousePhone] nvarchar(max) NULL,
    [PersonalMobilePhone] nvarchar(max) NULL,
    [PublicFunctionJoinDate] nvarchar(max) NULL,
    [RemoveLunchHour] int NULL,
    [RemoveLunchHourWithoutMoviments] int NULL,
    [IgnoreExtraHours] bit NOT NULL DEFAULT 0,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [isAdmin] bit NULL,
    [disableHolidaysHours] bit NULL,
    [isIntermittent] bit NULL,
    [isResearcher] bit NULL,
    [getGettingMoreFoodSubsidy] bit NULL,
    [calcVacationsExcessFromScheduleChange] bit NULL,
    [isPensioner] bit NULL,
    [isDeceased] bit NULL,
    [isConvictedOffender] bit NULL,
    [convertRemainingVacationDays] bit NULL,
    [validateRemainingVacationDays] bit NULL,
    [deficiency] int NULL,
    [devicePrivilege] int NULL,
    [vigilantNumber] int NULL,
    [typeID1] int NULL,
    [typeID2] int NULL,
    [idTypeOrganismPublic] int NULL,
    [nationalServices] int NULL,
    [minWeekHoursIntermittent] int NULL,
    [insuranceStartDate] datetime2 NULL,
    [insuranceEndDate] datetime2 NULL,
    [workCity] uniqueidentifier NULL,
    [numberProfessionalSituation] nvarchar(max) NULL,
    [photo] nvarchar(max) NULL,
    [workType] nvarchar(max) NULL,
    [deviceName] nvarchar(max) NULL,
    [minWeekHours] nvarchar(max) NULL,
    [nib] nvarchar(max) NULL,
    [nib2] nvarchar(max) NULL,
    [nib3] nvarchar(max) NULL,
    [nib4] nvarchar(max) NULL,
    [professionalSituation] nvarchar(max) NULL,
    [prefix] nvarchar(max) NULL,
    [pharmaceuticalAssociationRegistrationNumber] nvarchar(max) NULL,
    [pharmaceuticalAssociationProfessionalCard] nvarchar(max) NULL,
    [insuranceType] nvarchar(max) NULL,
    [insuranceCompany] nvarchar(max) NULL,
    [insurancePolicy] nvarchar(max) NULL,
    [measure] nvarchar(max) NULL,
    [humanResourcesArea] nvarchar(max) NULL,
    [humanResourcesSubarea] nvarchar(max) NULL,
    [employeeGroup] nvarchar(max) NULL,
    [employeeSubgroup] nvarchar(max) NULL,
    [processingArea] nvarchar(max) NULL,
    [position] nvarchar(max) NULL,
    [ibanCompensation] nvarchar(max) NULL,
    [measureDescription] nvarchar(max) NULL,
    [humanResourcesAreaDescription] nvarchar(max) NULL,
    [humanResourcesSubareaDescription] nvarchar(max) NULL,
    [employeeGroupDescription] nvarchar(max) NULL,
    [employeeSubgroupDescription] nvarchar(max) NULL,
    [processingAreaDescription] nvarchar(max) NULL,
    [positionDescription] nvarchar(max) NULL,
    [professionDescription] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesFace] (
    [IdEmployeesFace] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdFace] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesFaceVisibleLight] (
    [IdEmployeesFaceVisibleLight] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdFaceVisibleLight] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesFingerPrint] (
    [IdEmployeesFingerPrint] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdFingerPrint] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesMonthBalance] (
    [IdEmployeesMonthBalance] uniqueidentifier NOT NULL PRIMARY KEY,
    [Balance] int NULL,
    [IdEmployees] uniqueidentifier NULL,
    [Month] int NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesNotAllowVacations] (
    [IdEmployeesNotAllowVacations] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndDate] datetime2 NULL,
    [StartDate] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeOperationalSkill] (
    [IdEmployeeOperationalSkill] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [DateEnd] datetime2 NULL,
    [IdOperationalRequirements] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesPackageHours] (
    [IdEmployeesPackageHours] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesParameters] (
    [IdEmployeesParameters] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesPicture] (
    [IdEmployeesPictures] uniqueidentifier NOT NULL PRIMARY KEY,
    [ImageBytes] varbinary(max) NULL,
    [IdEmployee] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeProfile] (
    [IdEmployeeProfile] uniqueidentifier NOT NULL PRIMARY KEY,
    [DataEnd] datetime2 NULL,
    [DataInit] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdProfile] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesProofOfLife] (
    [IdEmployeesProofOfLife] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesQRCode] (
    [IdEmployeesQRCode] uniqueidentifier NOT NULL PRIMARY KEY,
    [ImageBytes] nvarchar(max) NULL,
    [GenerationDate] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesRfidCards] (
    [IdEmployeesRfidCards] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdRfidCards] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesSalary] (
    [IdEmployeesSalary] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [Date] datetime2 NULL,
    [Value] nvarchar(max) NULL,
    [IdSalaryType] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesScalesServices] (
    [IdEmployeesScalesServices] uniqueidentifier NOT NULL PRIMARY KEY,
    [Id_ScalesServices] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeSkill] (
    [IdEmployeeSkill] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployee] uniqueidentifier NULL,
    [DateEnd] datetime2 NULL,
    [IdSkill] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeSuperior] (
    [IdEmployeeSuperior] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployeesSuperior] uniqueidentifier NULL,
    [Level] int NULL,
    [TypeOfLevel] nvarchar(max) NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesTaskManagement] (
    [IdEmployeesTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdTaskManagement] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [taskManagementIndexType] int NULL,
    [taskManagementIndexValue] float NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesToDelete] (
    [IdEmployeesToDelete] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesToReactivate] (
    [IdEmployeesToReactivate] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesTypeExtraHours] (
    [IdEmployeesTypeExtraHours] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [EndTime] datetime2 NULL,
    [Factor] decimal(18, 4) NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdTypeExtraHours] uniqueidentifier NULL,
    [IsByPeriod] bit NULL,
    [IsNew] bit NULL,
    [NumberHours] int NULL,
    [StartTime] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeWarnings] (
    [IdEmployeeWarnings] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [DateReaded] datetime2 NULL,
    [DateDownload] datetime2 NULL,
    [IdWarnings] uniqueidentifier NULL,
    [Readed] bit NULL,
    [Download] nvarchar(max) NULL,
    [IdWarningsDocuments] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeWorkCity] (
    [IdEmployeeWorkCity] uniqueidentifier NOT NULL PRIMARY KEY,
    [End] datetime2 NULL,
    [IdCity] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeeWorkRegime] (
    [IdEmployeeWorkRegime] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndDate] datetime2 NULL,
    [NumberDays] int NULL,
    [PeriodType] int NULL,
    [StartDate] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[EmployeesZones] (
    [IdEmployeesZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Exceptions] (
    [IdExceptions] uniqueidentifier NOT NULL PRIMARY KEY,
    [Ignored] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [date] datetime2 NULL,
    [idEmployee] uniqueidentifier NULL,
    [idMoviments] uniqueidentifier NULL,
    [idExceptionTypes] uniqueidentifier NULL,
    [state] int NULL,
    [description] nvarchar(max) NULL,
    [trated] bit NULL
)
 GO 
CREATE TABLE [dbo].[ExceptionTypes] (
    [IdExceptionTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExpenseApprovals] (
    [IdExpenseApprovals] uniqueidentifier NOT NULL PRIMARY KEY,
    [ApprovalDate] datetime2 NULL,
    [ApprovalStatus] nvarchar(max) NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdExpenses] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExpenseAttachments] (
    [IdExpenseAttachments] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdExpenses] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Expenses] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [Status] int NULL,
    [IdExpenseTypes] uniqueidentifier NULL,
    [Paid] nvarchar(max) NULL,
    [RequestDate] datetime2 NULL,
    [ApprovalLevel] int NULL,
    [ApprovedValue] bit NULL,
    [Description] nvarchar(max) NULL,
    [ExpectedPaymentDate] datetime2 NULL,
    [RequestedValue] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExpenseTypes] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdExpenseTypes] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExportFieldCatalog] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EntityType] nvarchar(max) NULL,
    [FieldKey] nvarchar(max) NULL,
    [DataType] nvarchar(max) NULL,
    [IsActive] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExportModel] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [DecimalSeparator] nvarchar(max) NULL,
    [Delimiter] nvarchar(max) NULL,
    [Encoding] nvarchar(max) NULL,
    [EntityType] nvarchar(max) NULL,
    [HasHeader] bit NULL,
    [NewLine] nvarchar(max) NULL,
    [QuoteMode] nvarchar(max) NULL,
    [SheetName] nvarchar(max) NULL,
    [IdExportModelGroup] uniqueidentifier NULL,
    [OutputFormat] nvarchar(max) NULL,
    [FileNamePattern] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [IsActive] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExportModelField] (
    [IdExportModelField] uniqueidentifier NOT NULL PRIMARY KEY,
    [DefaultValue] nvarchar(max) NULL,
    [FieldKey] nvarchar(max) NULL,
    [FieldOrder] int NULL,
    [FixedWidth] int NULL,
    [FormatString] nvarchar(max) NULL,
    [HeaderText] nvarchar(max) NULL,
    [MaxLength] int NULL,
    [MinLength] int NULL,
    [PadChar] nvarchar(max) NULL,
    [PadDirection] nvarchar(max) NULL,
    [Trim] bit NULL,
    [IdExportFieldCatalog] uniqueidentifier NULL,
    [IdExportModel] uniqueidentifier NULL,
    [IsActive] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExportModelGroups] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [IsActive] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ExtraHours] (
    [IdExtraHours] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [DateOfProccess] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdTypeExtraHours] uniqueidentifier NULL,
    [IdTypeExtraHoursByCountry] uniqueidentifier NULL,
    [Quantity] decimal(18, 4) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Face] (
    [IdFace] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[FaceVisibleLight] (
    [IdFaceVisibleLight] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[FactoryPlateCorrecteds] (
    [IdFactoryPlateCorrecteds] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[FactoryPlatePairs] (
    [IdFactoryPlatePairs] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[FactoryRegisterVehicles] (
    [IdFactoryRegisterVehicles] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[FingerPrint] (
    [IdFingerPrint] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[FingerPrintTypes] (
    [IdFingerPrintTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Functions] (
    [IdFunctions] uniqueidentifier NOT NULL PRIMARY KEY,
    [Description] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [mobile] bit NULL
)
 GO 
CREATE TABLE [dbo].[FunctionsRoles] (
    [IdFunctionsRoles] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdRoles] uniqueidentifier NULL,
    [IdFunctions] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Gates] (
    [IdGates] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[GateReaders] (
    [IdGateReaders] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[GroupsAccessSchedules] (
    [IdGroupsAccessSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdTimeZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Groups] (
    [IdGroups] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Code] nvarchar(max) NULL,
    [Enable] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[GroupsEmployees] (
    [IdGroupsEmployees] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdGroups] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[GroupsVisitors] (
    [IdGroupsVisitors] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdVisitors] uniqueidentifier NULL,
    [S] nvarchar(max) NULL,
    [IdGroups] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Holidays] (
    [IdHolidays] uniqueidentifier NOT NULL PRIMARY KEY,
    [Day] int NULL,
    [Fixed] bit NULL,
    [HalfDay] bit NULL,
    [HolidayCity] uniqueidentifier NULL,
    [Month] int NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[HoursPackage] (
    [IdHoursPackage] uniqueidentifier NOT NULL PRIMARY KEY,
    [Balance] real NULL,
    [Date] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [Month] int NULL,
    [PeriodMonth] int NULL,
    [PeriodYear] int NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[HoursPackageManualAdjustments] (
    [IdHoursPackageManualAdjustments] uniqueidentifier NOT NULL PRIMARY KEY,
    [Balance] int NULL,
    [Year] int NULL,
    [Month] int NULL,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[HourPackageRealTimes] (
    [IdHourPackageRealTimes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[HourPackageRealTimeResumes] (
    [IdHourPackageRealTimeResumes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[HourPackageReasonConfigurations] (
    [IdHourPackageReasonConfigurations] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[HoursPackageResume] (
    [IdHoursPackageResume] uniqueidentifier NOT NULL PRIMARY KEY,
    [Approved] bit NULL,
    [Date] datetime2 NULL,
    [Day] int NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdTypeHourPackageReal] uniqueidentifier NULL,
    [IsNew] bit NULL,
    [JustificationByEmployee] bit NULL,
    [Locked] bit NULL,
    [Manual] bit NULL,
    [Month] int NULL,
    [NotesByEmployee] nvarchar(max) NULL,
    [Total] real NULL,
    [TotalManual] real NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[LedPanelMessages] (
    [IdLedPanelMessages] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[LedPanelMessageTypes] (
    [IdLedPanelMessageTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[LprInfoReceiveds] (
    [IdLprInfoReceiveds] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Machines] (
    [IdMachines] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MailBox] (
    [IdMailBox] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [IdEmployeesSuperior] uniqueidentifier NULL,
    [Message] nvarchar(max) NULL,
    [OccurrenceDate] datetime2 NULL,
    [TypeMailBox] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ManualOpenRegisters] (
    [IdManualOpenRegisters] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ManualSMS] (
    [IdManualSMS] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ManualSmsResponses] (
    [IdManualSmsResponses] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MaterialRequest] (
    [IdMaterialRequest] uniqueidentifier NOT NULL PRIMARY KEY,
    [Description] nvarchar(max) NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdMaterialRequestOptions] uniqueidentifier NULL,
    [Quantity] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Status] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MaterialRequestFiles] (
    [IdMaterialRequestFiles] uniqueidentifier NOT NULL PRIMARY KEY,
    [FileName] nvarchar(max) NULL,
    [IdMaterialRequest] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MaterialRequestMessages] (
    [IdMaterialRequestMessages] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdMaterialRequest] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MaterialRequestOptions] (
    [IdMaterialRequestOptions] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MonthSchedules] (
    [IdMonthSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [Day] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [day1] uniqueidentifier NULL,
    [day2] uniqueidentifier NULL,
    [day3] uniqueidentifier NULL,
    [day4] uniqueidentifier NULL,
    [day5] uniqueidentifier NULL,
    [day6] uniqueidentifier NULL,
    [day7] uniqueidentifier NULL,
    [day8] uniqueidentifier NULL,
    [day9] uniqueidentifier NULL,
    [day10] uniqueidentifier NULL,
    [day11] uniqueidentifier NULL,
    [day12] uniqueidentifier NULL,
    [day13] uniqueidentifier NULL,
    [day14] uniqueidentifier NULL,
    [day15] uniqueidentifier NULL,
    [day16] uniqueidentifier NULL,
    [day17] uniqueidentifier NULL,
    [day18] uniqueidentifier NULL,
    [day19] uniqueidentifier NULL,
    [day20] uniqueidentifier NULL,
    [day21] uniqueidentifier NULL,
    [day22] uniqueidentifier NULL,
    [day23] uniqueidentifier NULL,
    [day24] uniqueidentifier NULL,
    [day25] uniqueidentifier NULL,
    [day26] uniqueidentifier NULL,
    [day27] uniqueidentifier NULL,
    [day28] uniqueidentifier NULL,
    [day29] uniqueidentifier NULL,
    [day30] uniqueidentifier NULL,
    [day31] uniqueidentifier NULL
)
 GO 
CREATE TABLE [dbo].[Moviments] (
    [IdMoviments] uniqueidentifier NOT NULL PRIMARY KEY,
    [Approved] bit NULL,
    [ApprovedBySuperior] bit NULL,
    [AprovmentLevel] int NULL,
    [AutomaticInOut] int NULL,
    [AutomaticMarkingType] nvarchar(max) NULL,
    [Date] datetime2 NULL,
    [DateAdd] datetime2 NULL,
    [Day] int NULL,
    [DescriptionA] nvarchar(max) NULL,
    [DescriptionB] nvarchar(max) NULL,
    [DescriptionC] nvarchar(max) NULL,
    [DescriptionD] nvarchar(max) NULL,
    [DescriptionE] nvarchar(max) NULL,
    [Device] uniqueidentifier NULL,
    [DoorID] int NULL,
    [DriveMovement] bit NULL,
    [Entry] bit NULL,
    [EventType] int NULL,
    [Exported] bit NULL,
    [IdDoor] uniqueidentifier NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdMovimentsDirection] uniqueidentifier NULL,
    [IdPresenceType] uniqueidentifier NULL,
    [IdTaskManagement] uniqueidentifier NULL,
    [IdUser] uniqueidentifier NULL,
    [IdUserJust] uniqueidentifier NULL,
    [IdZones] uniqueidentifier NULL,
    [Ignore] bit NULL,
    [IgnoreMove] bit NULL,
    [IgnoreToBreakTime] bit NULL,
    [Ignored] bit NULL,
    [InfoString] nvarchar(max) NULL,
    [InsertType] int NULL,
    [IsAccessMoviment] bit NULL,
    [IsTelework] bit NULL,
    [IsTimeMoviment] bit NULL,
    [Justification] nvarchar(max) NULL,
    [JustificationObs] nvarchar(max) NULL,
    [Latitude] float NULL,
    [Longitude] float NULL,
    [ManualyClassified] bit NULL,
    [Month] int NULL,
    [MovementSource] int NULL,
    [MovimentType] uniqueidentifier NULL,
    [Origin] nvarchar(max) NULL,
    [OutOfSchedule] bit NULL,
    [Photo] nvarchar(max) NULL,
    [SentToEticadata] bit NULL,
    [StreetName] nvarchar(max) NULL,
    [WorkCode] nvarchar(max) NULL,
    [Year] int NULL,
    [Ed] nvarchar(max) NULL,
    [Superior] nvarchar(max) NULL,
    [Kcode] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentsDirection] (
    [IdMovimentsDirection] uniqueidentifier NOT NULL PRIMARY KEY,
    [NameMovimentsDirection] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentsFromDevice] (
    [IdMovimentsFromDevice] uniqueidentifier NOT NULL PRIMARY KEY,
    [DoorID] nvarchar(max) NULL,
    [DwDate] datetime2 NULL,
    [DwEnrollNumber] int NULL,
    [DwInOUTMode] nvarchar(max) NULL,
    [DwVerifyMode] nvarchar(max) NULL,
    [DwWorkCode] nvarchar(max) NULL,
    [EventType] nvarchar(max) NULL,
    [IdDevices] uniqueidentifier NULL,
    [Imported] nvarchar(max) NULL,
    [TnaEvent] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentLogs] (
    [IdMovimentLogs] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [idEmployee] uniqueidentifier NULL,
    [device] uniqueidentifier NULL,
    [date] datetime2 NULL,
    [day] int NULL,
    [month] int NULL,
    [year] int NULL,
    [verifyMethod] int NULL
)
 GO 
CREATE TABLE [dbo].[MovimentReasons] (
    [IdMovimentReasons] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentSuggesteds] (
    [IdMovimentSuggesteds] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentsType] (
    [IdMovimentsType] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentsVisitors] (
    [IdMovimentsVisitors] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdVisitors] uniqueidentifier NULL,
    [Device] nvarchar(max) NULL,
    [IdMovimentsDirection] uniqueidentifier NULL,
    [MovimentType] nvarchar(max) NULL,
    [Ignored] bit NULL,
    [InfoString] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[MovimentVisitorLogs] (
    [IdMovimentVisitorLogs] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[NGDispensers] (
    [IdNGDispensers] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[NGReaders] (
    [IdNGReaders] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[NGRelaies] (
    [IdNGRelaies] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Nationality] (
    [IdNationality] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[News] (
    [IdNews] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[NewTypes] (
    [IdNewTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[OperationalRequirements] (
    [IdOperationalRequirements] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Palm] (
    [IdPalm] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Parameters] (
    [IdParameters] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Plates] (
    [IdPlates] uniqueidentifier NOT NULL PRIMARY KEY,
    [Plate] nvarchar(max) NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdVisitors] uniqueidentifier NULL,
    [S] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ProfileDepartments] (
    [IdProfileDepartments] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdProfile] uniqueidentifier NULL,
    [AvailableToAllDepartments] nvarchar(max) NULL,
    [IdDepartment] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Profile] (
    [IdProfile] uniqueidentifier NOT NULL PRIMARY KEY,
    [AvailableToAllDepartments] bit NULL,
    [Code] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [Name] nvarchar(max) NULL,
    [WorkType] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ProfileMonthSchedules] (
    [IdProfileMonthSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdProfile] uniqueidentifier NULL,
    [IdMonthSchedules] uniqueidentifier NULL,
    [Month] int NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Readers] (
    [IdReaders] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ReasonsContingent] (
    [IdReasonsContingent] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdReasons] uniqueidentifier NULL,
    [IdContingent] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Reasons] (
    [IdReasons] uniqueidentifier NOT NULL PRIMARY KEY,
    [Abbreviation] nvarchar(max) NULL,
    [AbsenceTimeIsAddedToTheEffectiveHoursColumn] bit NULL,
    [AddAbsencesOnHolidaysIfHaveSchedule] bit NULL,
    [AdjustFixedPeriod] int NULL,
    [AllSuperiorLevels] bit NULL,
    [BackColor] nvarchar(max) NULL,
    [BackColorWhenMovements] nvarchar(max) NULL,
    [Code] nvarchar(max) NULL,
    [CountAbsenteeism] int NULL,
    [CountToEffectiveHours] bit NULL,
    [CustomApprovalLevels] nvarchar(max) NULL,
    [DeleteVacationDay] bit NULL,
    [Description] nvarchar(max) NULL,
    [DifferentColorsWhenMovements] int NULL,
    [DiscountFromCompensatoryBreak] bit NULL,
    [DiscountFromExpectedHours] int NULL,
    [DiscountFromVacations] int NULL,
    [DiscountFromVacationsNextYear] int NULL,
    [ExportedInDays] bit NULL,
    [GroupOnExport] bit NULL,
    [IsUnjustifiedAbsence] bit NULL,
    [MaxDuration] int NULL,
    [MaxDurationMinutes] int NULL,
    [MinDuration] int NULL,
    [MinDurationMinutes] int NULL,
    [Name] nvarchar(max) NULL,
    [NeedContingent] int NULL,
    [NumberOfApprovalsRequired] int NULL,
    [SeparateFixedPeriod] int NULL,
    [ShowInVacations] int NULL,
    [TextColor] nvarchar(max) NULL,
    [TextColorWhenMovements] nvarchar(max) NULL,
    [IsExported] bit NULL,
    [CountAsDayOff] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [countAsPresence] bit NULL
)
 GO 
CREATE TABLE [dbo].[RegisterEntryControls] (
    [IdRegisterEntryControls] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[RegisterEntryControlUsers] (
    [IdRegisterEntryControlUsers] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Relaies] (
    [IdRelaies] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Reserves] (
    [IdReserves] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[RfidCards] (
    [IdRfidCards] uniqueidentifier NOT NULL PRIMARY KEY,
    [Number] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [enable] bit NULL,
    [notes] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[Roles] (
    [IdRoles] uniqueidentifier NOT NULL PRIMARY KEY,
    [IsAdmin] bit NULL,
    [OnlyIsDataBool] bit NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[RoomDevices] (
    [IdRoomDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Rooms] (
    [IdRooms] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[RoomPlaces] (
    [IdRoomPlaces] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SalaryType] (
    [IdSalaryType] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Scale] (
    [IdScale] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdSchedules] uniqueidentifier NULL,
    [Id_scalesServices] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ScaleRules] (
    [IdScaleRules] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ScalesServices] (
    [Id_ScalesServices] uniqueidentifier NOT NULL PRIMARY KEY,
    [Description] nvarchar(max) NULL,
    [MaxEmpQuant] int NULL,
    [MinEmpQuant] int NULL,
    [Name] nvarchar(max) NULL,
    [NumberOfHoursPerWorkingDay] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ScalesServicesRules] (
    [IdScalesServicesRules] uniqueidentifier NOT NULL PRIMARY KEY,
    [BackColor] nvarchar(max) NULL,
    [IdScalesRules] uniqueidentifier NULL,
    [IdScalesServices] uniqueidentifier NULL,
    [Restriction1] nvarchar(max) NULL,
    [Restriction2] nvarchar(max) NULL,
    [Restrictions] nvarchar(max) NULL,
    [TextColor] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ScalesServicesSchedules] (
    [IdScalesServicesSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [AFer] nvarchar(max) NULL,
    [Dom] bit NULL,
    [Fer] bit NULL,
    [IdSchedules] uniqueidentifier NULL,
    [Id_ScalesServices] uniqueidentifier NULL,
    [NumberOfEmpl] int NULL,
    [NumberOfHoursCompensation] int NULL,
    [Qua] bit NULL,
    [Qui] bit NULL,
    [Sab] bit NULL,
    [Seg] bit NULL,
    [Sex] bit NULL,
    [Ter] bit NULL,
    [VFer] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ScheduleBreaks] (
    [IdScheduleBreaks] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SchedulesChanges] (
    [IdSchedulesChanges] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdScheduleAfter] uniqueidentifier NULL,
    [Status] int NULL,
    [Day] int NULL,
    [IdScheduleBefore] uniqueidentifier NULL,
    [Month] int NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SchedulesChangesRequests] (
    [IdSchedulesChangesRequests] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdEmployeesTarget1] uniqueidentifier NULL,
    [IdEmployeesTarget2] uniqueidentifier NULL,
    [IdSchedulesEmployee1] uniqueidentifier NULL,
    [IdSchedulesEmployee2] uniqueidentifier NULL,
    [Status] int NULL,
    [StatusSuperior] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SchedulesDepartments] (
    [IdSchedulesDepartments] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdSchedules] uniqueidentifier NULL,
    [IdDepartment] uniqueidentifier NULL,
    [AvailableToAllDepartments] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Schedules] (
    [IdSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [Abbreviation] nvarchar(max) NULL,
    [AvailableToAllDepartments] bit NULL,
    [Code] nvarchar(max) NULL,
    [Color] nvarchar(max) NULL,
    [CountAsNightHours] bit NULL,
    [Enabled] bit NULL,
    [EntryHour] datetime2 NULL,
    [ExitHour] datetime2 NULL,
    [Fixed1] bit NULL,
    [Fixed2] bit NULL,
    [FixedStart1] datetime2 NULL,
    [FixedStart2] datetime2 NULL,
    [FixedStop1] datetime2 NULL,
    [FixedStop2] datetime2 NULL,
    [HourToChangeDay] datetime2 NULL,
    [IgnoreBreakHours] bit NULL,
    [Isento] bit NULL,
    [IsentoBreakTime] datetime2 NULL,
    [MaxEmpQuant] int NULL,
    [MinEmpQuant] int NULL,
    [MinMonthWorkHours] datetime2 NULL,
    [MinWeekWorkHours] datetime2 NULL,
    [MinWorkHours] datetime2 NULL,
    [MonthIsento] bit NULL,
    [Name] nvarchar(max) NULL,
    [NotDiscountBreakIfWorkLessThan] datetime2 NULL,
    [ScaleSchedule] bit NULL,
    [ScheduleOrder] int NULL,
    [SchoolSchedule] bit NULL,
    [StartEntryHour] datetime2 NULL,
    [StartExitHour] datetime2 NULL,
    [StartPreviousDay] bit NULL,
    [StopEntryHour] datetime2 NULL,
    [StopExitHour] datetime2 NULL,
    [TextColor] nvarchar(max) NULL,
    [ToleranceMonthIsento] datetime2 NULL,
    [ToleranceWeekIsento] datetime2 NULL,
    [WeekSchedule] bit NULL,
    [WeeklyComplementaryBreak] bit NULL,
    [WeeklyRequiredBreak] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ScheduleSequences] (
    [IdScheduleSequences] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SchoolSchedules] (
    [IdSchoolSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [name] nvarchar(max) NULL,
    [startTime] nvarchar(max) NULL,
    [endTime] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[SchoolScheduleScales] (
    [IdSchoolScheduleScales] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [name] nvarchar(max) NULL,
    [mondaySchoolSchedules] nvarchar(max) NULL,
    [tuesdaySchoolSchedules] nvarchar(max) NULL,
    [wednesdaySchoolSchedules] nvarchar(max) NULL,
    [thursdaySchoolSchedules] nvarchar(max) NULL,
    [fridaySchoolSchedules] nvarchar(max) NULL,
    [saturdaySchoolSchedules] nvarchar(max) NULL,
    [sundaySchoolSchedules] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[SectorDependents] (
    [IdSectorDependents] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Sectors] (
    [IdSectors] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Number] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SectorMachines] (
    [IdSectorMachines] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Sensors] (
    [IdSensors] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Skill] (
    [IdSkill] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SpaceDevices] (
    [IdSpaceDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Spaces] (
    [IdSpaces] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SpacePlaces] (
    [IdSpacePlaces] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SportClass] (
    [IdSportClass] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Enable] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SportClassEntries] (
    [IdSportClassEntries] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SportTeamClass] (
    [IdSportTeamClass] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Enable] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SportTeamClassesSportClasses] (
    [IdSportTeamClassesSportClasses] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdSportTeamClasses] uniqueidentifier NULL,
    [TTeamClasses] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[SSElement] (
    [IdSsElement] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdSchedule] uniqueidentifier NULL,
    [IdScheduleSequence] uniqueidentifier NULL,
    [Number] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Statistics] (
    [IdStatistics] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [employeesIn] nvarchar(max) NULL,
    [employeesLate] nvarchar(max) NULL,
    [employeesLateOut] nvarchar(max) NULL,
    [employeesOnBreak] nvarchar(max) NULL,
    [employeesFaults] nvarchar(max) NULL,
    [employeesVacancies] nvarchar(max) NULL,
    [employeesAbsences] nvarchar(max) NULL,
    [employeesExtraHours] nvarchar(max) NULL,
    [connectedDevices] nvarchar(max) NULL,
    [employeesOthers] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[SystemAudit] (
    [IdSystemAudit] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [IdUsers] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [idSystemAuditTypes] uniqueidentifier NULL,
    [descriptionPT] nvarchar(max) NULL,
    [descriptionEN] nvarchar(max) NULL,
    [descriptionFR] nvarchar(max) NULL,
    [descriptionES] nvarchar(max) NULL,
    [app] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[SystemAuditTypes] (
    [IdSystemAuditTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Tag] (
    [IdTag] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployees] uniqueidentifier NULL,
    [Number] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagement] (
    [IdTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [IdParent] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [idTaskManagementProfile] uniqueidentifier NULL,
    [idCostCenter] uniqueidentifier NULL,
    [state] int NULL,
    [taskManagementIndexType] int NULL,
    [taskManagementIndexValue] float NULL,
    [barcodeNumber] nvarchar(max) NULL,
    [startDate] datetime2 NULL,
    [countToPackageHours] bit NULL,
    [closedOnSgm] bit NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagementEmployeesOrMachinesMovements] (
    [IdTaskManagementEmployeesOrMachinesMovements] uniqueidentifier NOT NULL PRIMARY KEY,
    [Done] bit NULL,
    [EndDate] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdEmployeesThatFinished] uniqueidentifier NULL,
    [OnBreak] bit NULL,
    [StartDate] datetime2 NULL,
    [IdEmployeesThatStarted] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagementMoviments] (
    [IdTaskManagementMoviments] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [cardNumber] nvarchar(max) NULL,
    [taskNumber] nvarchar(max) NULL,
    [ip] nvarchar(max) NULL,
    [date] datetime2 NULL,
    [type] int NULL,
    [state] int NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagementProfiles] (
    [IdTaskManagementProfiles] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagementSectors] (
    [IdTaskManagementSectors] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagementUnits] (
    [IdTaskManagementUnits] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TeleworkPictures] (
    [IdTeleworkPictures] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TimeZones] (
    [IdTimeZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Active] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TimeZonesEmployeesSchedules] (
    [IdTimeZonesEmployeesSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndDate] datetime2 NULL,
    [StartDate] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdDevices] uniqueidentifier NULL,
    [IdTimeZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TimeZonesGroupsSchedules] (
    [IdTimeZonesGroupsSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [StartDate] datetime2 NULL,
    [EndDate] datetime2 NULL,
    [IdDevices] uniqueidentifier NULL,
    [IdGroups] uniqueidentifier NULL,
    [IdTimeZones] uniqueidentifier NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IdTimeZonesEmployeesSchedules] uniqueidentifier NULL,
    [IdTimeZonesVisitorsSchedules] uniqueidentifier NULL,
    [IdVisitors] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TimeZonesSchedules] (
    [IdTimeZonesSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdTimeZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TimeZonesVisitorsSchedules] (
    [IdTimeZonesVisitorsSchedules] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndDate] datetime2 NULL,
    [StartDate] datetime2 NULL,
    [IdVisitors] uniqueidentifier NULL,
    [IdDevices] uniqueidentifier NULL,
    [S] nvarchar(max) NULL,
    [IdTimeZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TrackingRequests] (
    [IdTrackingRequests] uniqueidentifier NOT NULL PRIMARY KEY,
    [ApprovedRejected] nvarchar(max) NULL,
    [DateApprovedRejected] datetime2 NULL,
    [DateDeleted] datetime2 NULL,
    [DateRequest] datetime2 NULL,
    [Deleted] nvarchar(max) NULL,
    [IdEmployeesApprovedRejected] nvarchar(max) NULL,
    [IdEmployeesDeleted] nvarchar(max) NULL,
    [IdEmployeesRequest] uniqueidentifier NULL,
    [IdEmployeesWhoMadeTheRequest] uniqueidentifier NULL,
    [IdGeneral] uniqueidentifier NULL,
    [TypeOfTracking] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Trailers] (
    [IdTrailers] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Training] (
    [IdTraining] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployee] uniqueidentifier NULL,
    [NumberOfHours] nvarchar(max) NULL,
    [DateTraining] datetime2 NULL,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TypeExtraHoursByCountry] (
    [IdTypeExtraHoursByCountry] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Factor] decimal(18, 4) NULL,
    [IdCountry] uniqueidentifier NULL,
    [IdTypeExtraHours] uniqueidentifier NULL,
    [NumberHours] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TypeExtraHours] (
    [IdTypeExtraHours] uniqueidentifier NOT NULL PRIMARY KEY,
    [Code] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [EndTime] datetime2 NULL,
    [Factor] decimal(18, 4) NULL,
    [IdTypeExtraHoursByCountry] uniqueidentifier NULL,
    [IsByPeriod] bit NULL,
    [NumberHours] int NULL,
    [StartTime] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TypeHourPackageReals] (
    [IdTypeHourPackageReals] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersCostCenter] (
    [IdUsersCostCenter] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [IdCostCenter] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersDepartment] (
    [IdUsersDepartment] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [IdDepartment] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersDevices] (
    [IdUsersDevices] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [IdDevices] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Users] (
    [IdUsers] uniqueidentifier NOT NULL PRIMARY KEY,
    [Active] bit NULL,
    [AdminApproval] int NULL,
    [AdminApprovalBool] bit NULL,
    [AllReasonsAvailable] bit NULL,
    [AllScalesAvailable] bit NULL,
    [AllSectorsAvailable] bit NULL,
    [AllowCloseTasks] bit NULL,
    [AutomaticApproval] bit NULL,
    [ChangePasswordNextLogin] bit NULL,
    [IdEmployees] uniqueidentifier NULL,
    [Name] nvarchar(max) NULL,
    [UsernameAD] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [IdVisitors] uniqueidentifier NULL,
    [Password] nvarchar(max) NULL,
    [Need2FA] bit NULL,
    [ShowAllTasks] bit NULL,
    [ShowAllSectorOnSectorsAddMovements] bit NULL,
    [NotAppearOnSectorsAddMovements] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersFunction] (
    [IdUsersFunction] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersInDevice] (
    [Id_UsersInDevice] uniqueidentifier NOT NULL PRIMARY KEY,
    [Id_Device] uniqueidentifier NULL,
    [Id_Employees] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersPasswordRequestChange] (
    [IdUsersPasswordRequestChange] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersReasons] (
    [IdUsersReasons] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [IdReasons] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersRoles] (
    [IdUsersRoles] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [IdRoles] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersScales] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [Id_ScalesServices] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersSectors] (
    [IdUsersSectors] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdUsers] uniqueidentifier NULL,
    [IdSectors] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[UsersVerificationCode] (
    [IdUsersVerificationCode] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VacationConfigurations] (
    [IdVacationConfigurations] uniqueidentifier NOT NULL PRIMARY KEY,
    [FirstYear] int NULL,
    [LastYear] int NULL,
    [NumberDaysToAdd] int NULL,
    [OneDayForEachMonthOfWork] bit NULL,
    [TwoDayForEachMonthOfWork] bit NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Vacations] (
    [IdVacations] uniqueidentifier NOT NULL PRIMARY KEY,
    [Approved] bit NULL,
    [ApprovedBySuperior] bit NULL,
    [DateOfProccess] datetime2 NULL,
    [EndDate] datetime2 NULL,
    [IdEmployees] uniqueidentifier NULL,
    [IsNew] bit NULL,
    [NumberDays] real NULL,
    [Observations] nvarchar(max) NULL,
    [StartDate] datetime2 NULL,
    [TypeVacation] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VacationEnhancementRules] (
    [IdVacationEnhancementRules] uniqueidentifier NOT NULL PRIMARY KEY,
    [IsActive] bit NULL,
    [MaxAbsences] decimal(18, 4) NULL,
    [NumberDaysToAdd] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VacationsResume] (
    [IdVacationsResume] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdEmployee] uniqueidentifier NULL,
    [IsNew] bit NULL,
    [ManualyClassified] bit NULL,
    [Notes] nvarchar(max) NULL,
    [Older] real NULL,
    [OlderApproved] bit NULL,
    [Total] real NULL,
    [Used] real NULL,
    [Year] int NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [code] nvarchar(max) NULL
)
 GO 
CREATE TABLE [dbo].[VacationTypes] (
    [IdVacationTypes] uniqueidentifier NOT NULL PRIMARY KEY,
    [VacationsDescription] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Vehicles] (
    [IdVehicles] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VehicleServices] (
    [IdVehicleServices] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VehicleTrailers] (
    [IdVehicleTrailers] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsAlert] (
    [IdVisitorsAlert] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsAssociations] (
    [IdVisitorsAssociations] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdVisitorsUnder] uniqueidentifier NULL,
    [SUnder] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsAssociationRelation] (
    [IdVisitorsAssociationRelation] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsCardChargeMoviment] (
    [IdVisitorsCardChargeMoviment] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorCardRequisition] (
    [IdVisitorCardRequisition] uniqueidentifier NOT NULL PRIMARY KEY,
    [ReturnDate] datetime2 NULL,
    [CardNumber] int NULL,
    [IdVisitor] uniqueidentifier NULL,
    [RequisitionDate] datetime2 NULL,
    [Balance] nvarchar(max) NULL,
    [ExpiringDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsCurrentAccount] (
    [IdVisitorsCurrentAccount] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsDoors] (
    [IdVisitorsDoors] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdVisitors] uniqueidentifier NULL,
    [S] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Visitors] (
    [IdVisitors] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Number] int NULL,
    [IdEmployees] uniqueidentifier NULL,
    [Company] nvarchar(max) NULL,
    [Enable] bit NULL,
    [TypeOfApproval] nvarchar(max) NULL,
    [Active] bit NULL,
    [AllowMasterAssociation] bit NULL,
    [Master] nvarchar(max) NULL,
    [Cellphone] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Phone] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsInDevice] (
    [IdVisitorsInDevice] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdVisitors] uniqueidentifier NULL,
    [IdDevices] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsNotification] (
    [IdVisitorsNotification] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsPicture] (
    [IdVisitorsPictures] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdVisitors] uniqueidentifier NULL,
    [S] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsPrintTicket] (
    [IdVisitorsPrintTicket] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsPrintTicketLastNumber] (
    [IdVisitorsPrintTicketLastNumber] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsQrCode] (
    [IdVisitorsQrCode] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsSportAccessZones] (
    [IdVisitorsSportAccessZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdVisitors] uniqueidentifier NULL,
    [S] nvarchar(max) NULL,
    [StartDate] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsSportClass] (
    [IdVisitorsSportClass] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsSport] (
    [IdVisitorsSport] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[VisitorsSportTeamClass] (
    [IdVisitorsSportTeamClass] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[WarningDepartments] (
    [IdWarningDepartments] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[WarningsDocuments] (
    [IdWarningsDocuments] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdWarnings] uniqueidentifier NULL,
    [DocumentName] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[WarningsDocumentsEmployees] (
    [IdWarningsDocuments] uniqueidentifier NOT NULL PRIMARY KEY,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Warnings] (
    [IdWarnings] uniqueidentifier NOT NULL PRIMARY KEY,
    [Title] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[WorkInformation] (
    [IdWorkInformation] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[WorkResume] (
    [IdWorkResume] uniqueidentifier NOT NULL PRIMARY KEY,
    [AbsenceDescription] nvarchar(max) NULL,
    [AbsenceDescriptionCode] nvarchar(max) NULL,
    [AbsenceDescriptionDetails] nvarchar(max) NULL,
    [AbsenceDescriptionOnlyName] nvarchar(max) NULL,
    [AbsenceHours] int NULL,
    [AbsenceMinutes] int NULL,
    [BackColor] nvarchar(max) NULL,
    [ChangedSchedule] bit NULL,
    [Closed] bit NULL,
    [ClosedToEmployees] bit NULL,
    [Comments] nvarchar(max) NULL,
    [CompensatoryBreak] datetime2 NULL,
    [CompensatoryBreakSeconds] int NULL,
    [Date] datetime2 NULL,
    [Day] int NULL,
    [DriveHour] bit NULL,
    [EfectiveWorkHours] datetime2 NULL,
    [EfectiveWorkHoursManual] bit NULL,
    [EfectiveWorkHoursManualValue] datetime2 NULL,
    [EndOfDay] datetime2 NULL,
    [ExtraDiurnal] datetime2 NULL,
    [ExtraEnd] datetime2 NULL,
    [ExtraHours] datetime2 NULL,
    [ExtraHoursAproved] bit NULL,
    [ExtraHoursManual] bit NULL,
    [ExtraHoursManualValue] datetime2 NULL,
    [ExtraHoursOriginalValue] datetime2 NULL,
    [ExtraHoursToDisplay] nvarchar(max) NULL,
    [ExtraNight] datetime2 NULL,
    [ExtraNightEnd] datetime2 NULL,
    [ExtraNightStart] datetime2 NULL,
    [ExtraStart] datetime2 NULL,
    [Fault] bit NULL,
    [FullEfectiveWorkHours] datetime2 NULL,
    [HasAbsencesToApprove] bit NULL,
    [HasExceptions] int NULL,
    [HasHoursPackageToApprove] bit NULL,
    [HasMovementsToApprove] bit NULL,
    [HasVacationsToApprove] bit NULL,
    [HolidayAfter8h] datetime2 NULL,
    [HolidayUntil8h] datetime2 NULL,
    [IdEmployee] uniqueidentifier NULL,
    [IdSchedule] uniqueidentifier NULL,
    [IdWorkInformation] uniqueidentifier NULL,
    [IsHoliday] bit NULL,
    [IsOnAbsences] bit NULL,
    [IsOnVacancies] bit NULL,
    [IsPackageHoursDay] int NULL,
    [IsTeleworkDay] bit NULL,
    [Isento] bit NULL,
    [Late] bit NULL,
    [LateTime] datetime2 NULL,
    [M1] datetime2 NULL,
    [M10] datetime2 NULL,
    [M2] datetime2 NULL,
    [M3] datetime2 NULL,
    [M4] datetime2 NULL,
    [M5] datetime2 NULL,
    [M6] datetime2 NULL,
    [M7] datetime2 NULL,
    [M8] datetime2 NULL,
    [M9] datetime2 NULL,
    [Meal] int NULL,
    [MinWorkHours] datetime2 NULL,
    [Month] int NULL,
    [NightWork] datetime2 NULL,
    [NotTratedExceptions] bit NULL,
    [Observations] nvarchar(max) NULL,
    [ValidationObs] nvarchar(max) NULL,
    [Compensation] nvarchar(max) NULL,
    [Fundament] nvarchar(max) NULL,
    [RemoveBreakHour] bit NULL,
    [StartOfDay] datetime2 NULL,
    [TextColor] nvarchar(max) NULL,
    [WeeklyComplementaryBreakAfter8h] datetime2 NULL,
    [WeeklyComplementaryBreakUntil8h] datetime2 NULL,
    [WeeklyRequiredBreakAfter8h] datetime2 NULL,
    [WeeklyRequiredBreakUntil8h] datetime2 NULL,
    [Year] int NULL,
    [BreakHours] datetime2 NULL,
    [ExpectedBreakHours] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[WorkResumeExtraHours] (
    [IdWorkResumeExtraHours] uniqueidentifier NOT NULL PRIMARY KEY,
    [Date] datetime2 NULL,
    [ExtraHours] datetime2 NULL,
    [ExtraHoursApproved] bit NULL,
    [IdWorkResume] uniqueidentifier NULL,
    [KResume] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [extraStart] datetime2 NULL,
    [extraEnd] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[Zones] (
    [IdZones] uniqueidentifier NOT NULL PRIMARY KEY,
    [EndHour] datetime2 NULL,
    [Name] nvarchar(max) NULL,
    [StartHour] datetime2 NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL,
    [enable] bit NULL
)
 GO 
CREATE TABLE [dbo].[ZonesGeofences] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Coordinates] nvarchar(max) NULL,
    [IdPolygons] uniqueidentifier NULL,
    [IdZones] uniqueidentifier NULL,
    [Radius] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[ZonesTaskManagement] (
    [IdZonesTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY,
    [IdTaskManagement] uniqueidentifier NULL,
    [IdZones] uniqueidentifier NULL,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
 GO 
CREATE TABLE [dbo].[TaskManagementProduction] (
    [idTaskManagementProduction] uniqueidentifier NOT NULL PRIMARY KEY,
    [idEmployees] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [startDate] datetime2,
    [endDate] datetime2,
    [numberMinutes] int,
    [average] float,
    [indexProduction] float,
    [packageHours] float,
    [createdAt] datetime2,
    [updatedAt] datetime2,
    [deletedAt] datetime2
)
 GO 
CREATE TABLE [dbo].[DBVersion] (
    [version] nvarchar(50),
    [app] nvarchar(50)
)
