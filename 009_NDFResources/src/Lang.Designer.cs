namespace NDF.Resources {
    using System;
    using Dorlevel.Framework.Resource;
    using NDF.Resources.Resx;
    
    
    [NLanguageResource("NDF.Resources.Resx.NDFClientResx", typeof(NDFClientResx))]
    public enum LangNDFClient {
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Argument.
        /// </summary>
        InvalidArgument,
        
        /// <summary>
        ///   Looks up a localized string similar to solution argument is required..
        /// </summary>
        SolutionArgumentRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to Application is already started.
        /// </summary>
        ApplicationAlreadyStarted,
        
        /// <summary>
        ///   Looks up a localized string similar to File is not a valid NDF package..
        /// </summary>
        InvalidNDFApplication,
        
        /// <summary>
        ///   Looks up a localized string similar to Connection ok.
        /// </summary>
        ConnectionOk,
        
        /// <summary>
        ///   Looks up a localized string similar to Connection error.
        /// </summary>
        ConnectionError,
        
        /// <summary>
        ///   Looks up a localized string similar to is offline, do you want application to be restarted ?.
        /// </summary>
        ApplicationOffline,
        
        /// <summary>
        ///   Looks up a localized string similar to You must restart application to load web.config changes..
        /// </summary>
        MustRestart,
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid solution file.
        /// </summary>
        InvalidSolutionFile,
        
        /// <summary>
        ///   Looks up a localized string similar to Service discovery failed..
        /// </summary>
        ServiceDiscoveryFailed,
        
        /// <summary>
        ///   Looks up a localized string similar to Build Succeeded.
        /// </summary>
        BuildSucceeded,
        
        /// <summary>
        ///   Looks up a localized string similar to Build failed.
        /// </summary>
        BuildFailed,
        
        /// <summary>
        ///   Looks up a localized string similar to Build Result.
        /// </summary>
        BuildResult,
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Result.
        /// </summary>
        UploadResult,
        
        /// <summary>
        ///   Looks up a localized string similar to Upload succeeded.
        /// </summary>
        UploadSucceeded,
        
        /// <summary>
        ///   Looks up a localized string similar to Upload failed.
        /// </summary>
        UploadFailed,
        
        /// <summary>
        ///   Looks up a localized string similar to Upload started.
        /// </summary>
        UploadStarted,
        
        /// <summary>
        ///   Looks up a localized string similar to Errors.
        /// </summary>
        Errors,
        
        /// <summary>
        ///   Looks up a localized string similar to Warnings.
        /// </summary>
        Warnings,
        
        /// <summary>
        ///   Looks up a localized string similar to Build started.
        /// </summary>
        BuildStarted,
        
        /// <summary>
        ///   Looks up a localized string similar to Uploading publish files.
        /// </summary>
        UploadingFiles,
        
        /// <summary>
        ///   Looks up a localized string similar to Upload failed, build is failed..
        /// </summary>
        UploadFailedBuildFailed,
        
        /// <summary>
        ///   Looks up a localized string similar to Package was not found. It may be deleted manually. You can press Cancel button to delete all versions and files in virtual directory, if it does not work, you might need to stop application and delete package file manually..
        /// </summary>
        NoPackageFound,
        
        /// <summary>
        ///   Looks up a localized string similar to My Applications.
        /// </summary>
        MyApplications,
        
        /// <summary>
        ///   Looks up a localized string similar to Build.
        /// </summary>
        Build,
        
        /// <summary>
        ///   Looks up a localized string similar to NDF Client Settings.
        /// </summary>
        Settings,
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the application ?.
        /// </summary>
        ConfirmToDeleteApplication,
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        Warning,
        
        /// <summary>
        ///   Looks up a localized string similar to Application deleted with success.
        /// </summary>
        ApplicationDeletedWithSuccess,
        
        /// <summary>
        ///   Looks up a localized string similar to Password does not match..
        /// </summary>
        PasswordDoesNotMatch,
        
        /// <summary>
        ///   Looks up a localized string similar to You should assign password in the application settings..
        /// </summary>
        PasswordShouldBeAssigned,
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        Error,
        
        /// <summary>
        ///   Looks up a localized string similar to Choose Export Location.
        /// </summary>
        ChooseExportLocation,
        
        /// <summary>
        ///   Looks up a localized string similar to Choose file to import.
        /// </summary>
        ChooseFileToImport,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup catalog export/import.
        /// </summary>
        LookupCatologExportImport,
        
        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        Code,
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        Name,
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        Description,
        
        /// <summary>
        ///   Looks up a localized string similar to Table.
        /// </summary>
        Table,
        
        /// <summary>
        ///   Looks up a localized string similar to Criteria.
        /// </summary>
        Criteria,
        
        /// <summary>
        ///   Looks up a localized string similar to Column.
        /// </summary>
        Column,
        
        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        Index,
        
        /// <summary>
        ///   Looks up a localized string similar to Display name.
        /// </summary>
        DisplayName,
        
        /// <summary>
        ///   Looks up a localized string similar to Return column.
        /// </summary>
        IsReturnColumn,
        
        /// <summary>
        ///   Looks up a localized string similar to Is hidden.
        /// </summary>
        IsHiddenColumn,
        
        /// <summary>
        ///   Looks up a localized string similar to Order Direction.
        /// </summary>
        OrderDirection,
        
        /// <summary>
        ///   Looks up a localized string similar to Is search column.
        /// </summary>
        IsSearchColumn,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup definitions.
        /// </summary>
        LookupDefinitions,
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the lookup ?.
        /// </summary>
        ConfirmToDeleteLookup,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup definition.
        /// </summary>
        LookupDialogTitle,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup code and name are required..
        /// </summary>
        LookupCodeAndNameRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup saved succesfully.
        /// </summary>
        SaveLookupSucceeded,
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        Info,
        
        /// <summary>
        ///   Looks up a localized string similar to Delete lookup succeeded.
        /// </summary>
        DeleteLookupSucceeded,
        
        /// <summary>
        ///   Looks up a localized string similar to At lease one lookup column should be selected..
        /// </summary>
        LookupColumnsShouldBeSelected,
        
        /// <summary>
        ///   Looks up a localized string similar to At lease one order direction should be selected..
        /// </summary>
        AtLeastOneOrderDirectionShouldBeSelected,
        
        /// <summary>
        ///   Looks up a localized string similar to Export lookup to file succeeded.
        /// </summary>
        ExportLookupSucceeded,
        
        /// <summary>
        ///   Looks up a localized string similar to Import lookup from file succeeded.
        /// </summary>
        ImportLookupSucceeded,
        
        /// <summary>
        ///   Looks up a localized string similar to is PK.
        /// </summary>
        IsPkColumn,
        
        /// <summary>
        ///   Looks up a localized string similar to At lease one primary key column should be selected..
        /// </summary>
        AtLeastOnePkColumnShouldBeSelected,
        
        /// <summary>
        ///   Looks up a localized string similar to Is value column.
        /// </summary>
        IsValueColumn,
        
        /// <summary>
        ///   Looks up a localized string similar to Am least one value column should be selected..
        /// </summary>
        ValueColumnShouldBeSelected,
        
        /// <summary>
        ///   Looks up a localized string similar to Only one value column can be defined..
        /// </summary>
        OnlyOneValueColumnShouldBeSelected,
        
        /// <summary>
        ///   Looks up a localized string similar to Is description column.
        /// </summary>
        IsDescriptionColumn,
        
        /// <summary>
        ///   Looks up a localized string similar to Only one description column can be defined..
        /// </summary>
        OnlyOneDescriptionColumnShouldBeSelected,
        
        /// <summary>
        ///   Looks up a localized string similar to Menu.
        /// </summary>
        Menu,
        
        /// <summary>
        ///   Looks up a localized string similar to Menu saved to application library path successfully..
        /// </summary>
        MenuSaved,
        
        /// <summary>
        ///   Looks up a localized string similar to No applications found.
        /// </summary>
        NoApplicationsFound,
        
        /// <summary>
        ///   Looks up a localized string similar to If you delete the package, you lose the versions and files associated with this package..
        /// </summary>
        DeletePackageFirstWarning,
        
        /// <summary>
        ///   Looks up a localized string similar to Do you wish to continue ?.
        /// </summary>
        DeletePackageSecondWarning,
        
        /// <summary>
        ///   Looks up a localized string similar to There is no ndf project is defined in solution.
        /// </summary>
        NoNDFProjectsFoundInSolution,
        
        /// <summary>
        ///   Looks up a localized string similar to Active NDF Project changed as {0}.
        /// </summary>
        ActiveNdfProjectChanged,
        
        /// <summary>
        ///   Looks up a localized string similar to Active Ndf Project is not specified. For more information please go to NDF Client Settings page and check Active Ndf Project..
        /// </summary>
        NoActiveNdfProject,
        
        /// <summary>
        ///   Looks up a localized string similar to Same version exists.
        /// </summary>
        SameNDFVersionHasAlreadyBeenAdded,
        
        /// <summary>
        ///   Looks up a localized string similar to There is no library file exists.
        /// </summary>
        NoLibraryFileExists,
        
        /// <summary>
        ///   Looks up a localized string similar to NDF version is changed as {0}, some library files are missing or outdated. Do you want to upload it now ?.
        /// </summary>
        ChangeNDFVersionNotification,
        
        /// <summary>
        ///   Looks up a localized string similar to NDF Platform Version Changed.
        /// </summary>
        NDFVersionChanged,
        
        /// <summary>
        ///   Looks up a localized string similar to Library list could not be loaded for remote host at this time..
        /// </summary>
        VSLibraryListCouldNotBeLoaded,
        
        /// <summary>
        ///   Looks up a localized string similar to Visual Studio Service is offline..
        /// </summary>
        VSServiceOffline,
        
        /// <summary>
        ///   Looks up a localized string similar to File named {0} already exists on the path : {1}. Do you want to overwrite it?.
        /// </summary>
        OverwriteFile,
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        Confirm,
        
        /// <summary>
        ///   Looks up a localized string similar to Database section not found..
        /// </summary>
        WebConfigDatabaseSectionError,
        
        /// <summary>
        ///   Looks up a localized string similar to Could not found web.config.
        /// </summary>
        WebConfigNotFound,
        
        /// <summary>
        ///   Looks up a localized string similar to To configure remote access, you need to close and run the service as administrator..
        /// </summary>
        RunasAdminError,
        
        /// <summary>
        ///   Looks up a localized string similar to There is no connection string defined in web.config..
        /// </summary>
        ConnectionStringNotSpecified,
    }
    [NLanguageResource("NDF.Resources.Resx.NDFCommonResx", typeof(NDFCommonResx))]
    public enum LangNDFCommon {
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup exists with given code..
        /// </summary>
        LookupExists,
    }
    [NLanguageResource("NDF.Resources.Resx.NDFMappingGeneratorResx", typeof(NDFMappingGeneratorResx))]
    public enum LangNDFMappingGenerator {
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        Error,
        
        /// <summary>
        ///   Looks up a localized string similar to Please choose tables to create mappings..
        /// </summary>
        ChooseTablesToGenerateMappings,
        
        /// <summary>
        ///   Looks up a localized string similar to Please choose a project to create mappings in..
        /// </summary>
        ChooseProjectToCreateMappings,
        
        /// <summary>
        ///   Looks up a localized string similar to For marked views primary key columns should be selected..
        /// </summary>
        AssignPkColumnsForMarkedViews,
        
        /// <summary>
        ///   Looks up a localized string similar to Server name is required..
        /// </summary>
        ServerNameRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to User name is required..
        /// </summary>
        UserNameRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to Password is required..
        /// </summary>
        PasswordRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to Database name is required..
        /// </summary>
        DatabaseNameRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is being generated....
        /// </summary>
        BeingGenerated,
        
        /// <summary>
        ///   Looks up a localized string similar to Entity is created.
        ///File : {0}
        ///Path : {1}.
        /// </summary>
        EntityCreated,
        
        /// <summary>
        ///   Looks up a localized string similar to Entity : {0}
        ///Path : {1}.
        /// </summary>
        GeneratedEntityInfo,
        
        /// <summary>
        ///   Looks up a localized string similar to Column.
        /// </summary>
        ColumnName,
        
        /// <summary>
        ///   Looks up a localized string similar to Pk.
        /// </summary>
        PrimaryKeyShort,
        
        /// <summary>
        ///   Looks up a localized string similar to I.
        /// </summary>
        IdentityShort,
        
        /// <summary>
        ///   Looks up a localized string similar to Check if it is primary key or identity (PK or I).
        /// </summary>
        PrimaryKeyAndIdentityColumns,
    }
    [NLanguageResource("NDF.Resources.Resx.NDFServiceResx", typeof(NDFServiceResx))]
    public enum LangNDFService {
        
        /// <summary>
        ///   Looks up a localized string similar to No application registered..
        /// </summary>
        NoApplicationRegistered,
        
        /// <summary>
        ///   Looks up a localized string similar to NDFPackage {0} is saved..
        /// </summary>
        PackageSaved,
        
        /// <summary>
        ///   Looks up a localized string similar to Application name is required..
        /// </summary>
        AppNameIsRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to Connection string is required..
        /// </summary>
        ConnectionStringIsRequired,
        
        /// <summary>
        ///   Looks up a localized string similar to File is not a valid NDF package..
        /// </summary>
        InvalidNDFApplication,
        
        /// <summary>
        ///   Looks up a localized string similar to No existing package was found with given id .
        /// </summary>
        NoExistingPackage,
        
        /// <summary>
        ///   Looks up a localized string similar to Source file can not be found on path : {0}.
        /// </summary>
        SourceFileCouldNotBeFound,
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine publish dll due to more than one publish dll exists in library : {0}.
        /// </summary>
        MoreThanOnePublishDllExists,
        
        /// <summary>
        ///   Looks up a localized string similar to Meta data NDFPublishFiles count differs from file count found in publish directory : {0}.
        /// </summary>
        PublishFileCountDoesNotMatch,
        
        /// <summary>
        ///   Looks up a localized string similar to Package does not contain NDF application.
        ///File : {0}.
        /// </summary>
        PackageDoesNotContainNDFApplication,
        
        /// <summary>
        ///   Looks up a localized string similar to The application information is not assigned correctly in the libraray..
        /// </summary>
        ApplicationInfoNotAssigned,
        
        /// <summary>
        ///   Looks up a localized string similar to The application which has the same name already exists..
        /// </summary>
        ApplicationAlreadyExists,
        
        /// <summary>
        ///   Looks up a localized string similar to Can not connect to database with given connection..
        /// </summary>
        CouldNotConnectToDatabaseWithGivenConnection,
        
        /// <summary>
        ///   Looks up a localized string similar to No lookup definition found to import..
        /// </summary>
        NoLookupDefinitionsFound,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup import file could not be found on path : {0}.
        /// </summary>
        LookupImportFileCouldNotBeFound,
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find lookup import file on disk : {0}.
        /// </summary>
        InvalidLookupImportFile,
        
        /// <summary>
        ///   Looks up a localized string similar to No lookup definition found to import..
        /// </summary>
        NoLookupDefinitionsFoundToImport,
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup import file can not be parsed.
        ///File : {0}
        ///Error : {1}.
        /// </summary>
        InvalidLookupImportFileContent,
        
        /// <summary>
        ///   Looks up a localized string similar to Conflicted lookup definitions are found on import..
        /// </summary>
        ConflictedLookupsFoundOnImport,
        
        /// <summary>
        ///   Looks up a localized string similar to Project can include one and only one NDF menu and menu file can not be empty..
        /// </summary>
        ShouldExistOnlyOneNDFMenu,
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid NDF menu file, file : {0}
        ///Error : {1}.
        /// </summary>
        InvalidNDFMenuFile,
        
        /// <summary>
        ///   Looks up a localized string similar to ProjectName should be same as in included NDF application..
        /// </summary>
        ProjectNameMustBeSame,
        
        /// <summary>
        ///   Looks up a localized string similar to ProjectId should be same as in included NDF application..
        /// </summary>
        ProjectIdMustBeSame,
        
        /// <summary>
        ///   Looks up a localized string similar to NDFPackage is deleted. File : {0}.
        /// </summary>
        NDFPackageDeleted,
        
        /// <summary>
        ///   Looks up a localized string similar to Library directory is not specified..
        /// </summary>
        LibraryDirectoryNotSpecified,
        
        /// <summary>
        ///   Looks up a localized string similar to Library directory not found : {0}.
        /// </summary>
        LibraryDirectoryNotFound,
        
        /// <summary>
        ///   Looks up a localized string similar to Library file not found : {0}.
        /// </summary>
        LibraryFileNotFound,
        
        /// <summary>
        ///   Looks up a localized string similar to Package which is marked as deleted does not found on disk..
        /// </summary>
        DeletedNDFPackageNotFound,
        
        ConfigurationEntryNotFound,
    }
    public enum LangNDFLogs {
        
        PackageLoading,
        
        PackageLoadingSuccess,
    }
}
