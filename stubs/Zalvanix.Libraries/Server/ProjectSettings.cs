// Stand-in for the project server's settings key names, the module programme ids and NV name constants.
using System;

namespace Zalvanix.ZMC.Server
{
    public static class ProjectSettings
    {
        public const string CONST_ASBallastFailureVersion = "ASBallastFailureVersion";
        public const string CONST_ASCloseDown = "ASCloseDown";
        public const string CONST_ASCommonBackgroundColour = "ASCommonBackgroundColour";
        public const string CONST_ASCustomReplaceCommand = "ASCustomReplaceCommand";
        public const string CONST_ASDefaultDriveClient = "ASDefaultDriveClient";
        public const string CONST_ASDefaultDriveServer = "ASDefaultDriveServer";
        public const string CONST_ASDemoMode = "ASDemoMode";
        public const string CONST_ASDisablePhotocellControllerOnOff = "ASDisablePhotocellControllerOnOff";
        public const string CONST_ASEmergencyTestNvDelay = "ASEmergencyTestNvDelay";
        public const string CONST_ASEnableRepeatDelay = "ASEnableRepeatDelay";
        public const string CONST_ASExportTool = "ASExportTool";
        public const string CONST_ASGRAPHICSBACKCOLOUR = "ASGRAPHICSBACKCOLOUR";
        public const string CONST_ASGRAPHICSFIXEDFORECOLOUR = "ASGRAPHICSFIXEDFORECOLOUR";
        public const string CONST_ASGraphicBlue = "ASGraphicBlue";
        public const string CONST_ASGraphicColor = "ASGraphicColor";
        public const string CONST_ASGraphicGreen = "ASGraphicGreen";
        public const string CONST_ASGraphicRed = "ASGraphicRed";
        public const string CONST_ASHasSoundCardClient = "ASHasSoundCardClient";
        public const string CONST_ASHasSoundCardServer = "ASHasSoundCardServer";
        public const string CONST_ASLampFailureVersion = "ASLampFailureVersion";
        public const string CONST_ASRepeatDelay = "ASRepeatDelay";
        public const string CONST_ASShowCorridoorFixButton = "ASShowCorridoorFixButton";
        public const string CONST_ASShowEmergencyFailure = "ASShowEmergencyFailure";
        public const string CONST_ASShowMerge = "ASShowMerge";
        public const string CONST_ASShowModulesInSubsystem1 = "ASShowModulesInSubsystem1";
        public const string CONST_ASStatusTimer = "ASStatusTimer";
        public const string CONST_ASTelephoneVersion = "ASTelephoneVersion";
        public const string CONST_ASTimingNvDelay = "ASTimingNvDelay";
        public const string CONST_ASUPGRADETOXML = "ASUPGRADETOXML";
        public const string CONST_ASWebPath = "ASWebPath";
        public const string CONST_ASZebraPrinter = "ASZebraPrinter";
        public const string CONST_AllowOnlyAuthenticatedUsers = "AllowOnlyAuthenticatedUsers";
        public const string CONST_AutoExportEmergencyReports = "AutoExportEmergencyReports";
        public const string CONST_BackupCommandTimeOut = "BackupCommandTimeOut";
        public const string CONST_BlindsEmptyParamsMax = "BlindsEmptyParamsMax";
        public const string CONST_EmailAddressesEmergencyReports = "EmailAddressesEmergencyReports";
        public const string CONST_EmailBallastFailure = "EmailBallastFailure";
        public const string CONST_EmailCoverLetterEmergencyReports = "EmailCoverLetterEmergencyReports";
        public const string CONST_EmailDeviceFailure = "EmailDeviceFailure";
        public const string CONST_EmailLampFailure = "EmailLampFailure";
        public const string CONST_EmailLocalControlFailure = "EmailLocalControlFailure";
        public const string CONST_EmailSubjectEmergencyReports = "EmailSubjectEmergencyReports";
        public const string CONST_EmergencyModuleNamePattern = "EmergencyModuleNamePattern";
        public const string CONST_EmergencyTestFailureDescription = "EmergencyTestFailureDescription";
        public const string CONST_EnableAutoCommissioning = "EnableAutoCommissioning";
        public const string CONST_EnableEmailingEmergencyReports = "EnableEmailingEmergencyReports";
        public const string CONST_GraphicStyle = "GraphicStyle";
        public const string CONST_HeatmapAPIKey = "HeatmapAPIKey";
        public const string CONST_HeatmapServerKey = "HeatmapServerKey";
        public const string CONST_HighlightEmergencyLamps = "HighlightEmergencyLamps";
        public const string CONST_LogGraphicLightingCommands = "LogGraphicLightingCommands";
        public const string CONST_OAndMManual = "OAndMManual";
        public const string CONST_PollBackgroundMSWhenBound = "PollBackgroundMSWhenBound";
        public const string CONST_RenameModulesEnabled = "RenameModulesEnabled";
        public const string CONST_RuntimeDashboardStyle = "RuntimeDashboardStyle";
        public const string CONST_RuntimeVersion = "RuntimeVersion";
        public const string CONST_ShowEmergencyFittings = "ShowEmergencyFittings";
        public const string CONST_ShowLampTypeInFailures = "ShowLampTypeInFailures";
        public const string CONST_Sleep = "Sleep";
        public const string CONST_UsePDRangeShape = "UsePDRangeShape";
        public const string CONST_UseShared_EstimationItemsFolder = "UseShared_EstimationItemsFolder";
        public const string DropInputs = "DropInputs";
        public const string EMAIL_ENABLE_SSL = "EMAIL_ENABLE_SSL";
        public const string EMAIL_HOST = "EMAIL_HOST";
        public const string EMAIL_PASSWORD = "EMAIL_PASSWORD";
        public const string EMAIL_PORT = "EMAIL_PORT";
        public const string EMAIL_SENDER = "EMAIL_SENDER";
        public const string EMAIL_USERNAME = "EMAIL_USERNAME";
    }

    public static class ProgrammeIDs
    {
        public const string Metro1616 = "90:00:A5:0A:16:16:04:00";
        public const string Metro1616FT5000 = "90:00:A5:0A:16:16:04:50";
        public const string MetroBW_Blinds = "90:00:A5:0A:0B:0B:04:00";
        public const string Blinds_1212 = "90:00:A5:0A:12:12:04:00";
        public const string DELiHDB = "90:00:A5:0A:DE:1D:04:00";
        public const string EmiratesFacadeDimmingModules = "90:00:A5:0A:EF:D1:04:00";
        public const string SOMFYSpecialBlindController2 = "90:00:A5:0A:5B:02:04:00";
        public const string SOMFYSpecialBlindController3 = "90:00:A5:0A:5B:03:04:00";
        public const string SOMFYSpecialBlindController4 = "90:00:A5:0A:5B:04:04:00";
        public const string SOMFYSpecialBlindController5 = "90:00:A5:0A:5B:05:04:00";
        public const string SOMFYSpecialBlindController6 = "90:00:A5:0A:5B:06:04:00";
        public const string SOMFYSpecialBlindController7 = "90:00:A5:0A:5B:07:04:00";
        public const string SOMFYSpecialBlindController8 = "90:00:A5:0A:5B:08:04:00";
        public const string SOMFYSpecialBlindController9 = "90:00:A5:0A:5B:09:04:00";

        public static Func<string, bool> DaliGpExistsCached { get; private set; }
        public static Func<string, bool> DaliGpExists { get; private set; }

        public static void Init(Func<string, bool> daliGpExistsCache, Func<string, bool> daliGpExists)
        {
            DaliGpExistsCached = daliGpExistsCache;
            DaliGpExists = daliGpExists;
        }
    }

    public static class ZMCConstants
    {
        public const string constLampDimLevel = "nciLampDimLevel";
        public const string constNciDaliDim1to25 = "nciDaliDim1to25";
        public const string constNciDaliDim26to50 = "nciDaliDim26to50";
    }
}
