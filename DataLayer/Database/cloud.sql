-- The cloud database (cloud mode of the service): the accounts, each with the connection string of
-- its own database. The service lists the TIMETRACK_CLOUD accounts with a state above 0 that have
-- not expired, and runs its minute cycle for those with HasService. The data layer's writes here
-- (DataLayerDtos.AddAccountDto ...) are audited in AuditLog, as in every database.
CREATE TABLE [dbo].[Accounts] (
    [Id] nvarchar(100) NOT NULL PRIMARY KEY,
    [ConnectionString] nvarchar(max) NULL,
    [AccountType_id] nvarchar(100) NULL,
    [ExpirationDate] datetime2 NULL,
    [State] int NULL,
    [HasService] bit NOT NULL DEFAULT 0,
    [createdAt] datetime2 NULL,
    [updatedAt] datetime2 NULL,
    [deletedAt] datetime2 NULL
)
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
