/*
 * Holds the values shared across the app: key material for the keyed hash, identifier lengths,
 * trial and activation message texts, registry value names and the scheduled task name. All fields
 * are public static and not readonly, so any code can reassign them at runtime.
 */
using System;

namespace Util
{
    public static class Constants
    {
        /// <summary>
        /// Both keys go through CodeGenerator.HexDecode, so each must be an even-length string of
        /// hex digits, or GenerateHashKey throws.
        /// </summary>
        public static String INNERKEY = "YOUR_INNER_KEY_HEX";
        public static String OUTERKEY = "YOUR_OUTER_KEY_HEX";
        public static int MAXSIZE_APPID = 8;
        public static int MAXSIZE_APPKEY = 12;
        public static int MAXDAYS_TRIAL = 15;
        public static string VALIDATION_EXPIRED_MESSAGE = "This application requires to be activated for continued usage. Please click 'Activate' button or contact Tech Support.";
        public static string TRIAL_PERIOD_MESSAGE = "You are running the application in trial mode. Please activate the application for un-interrupted usage.";

        public static int MAX_SCAN_FOLDER_DEPTH = 4;


        #region APP CONSTANTS
        public static String APPID = "LSC2013V10";
        public static String APPKEY_FORHASH = "YOUR_APP_KEY_FOR_HASH";
        public static String APPKEY_NAME = "APP_KEY";
        public static String APPREGKEY_NAME = "APP_REG_KEY";
        public static String APPINIT_NAME = "APP_INIT";
        public static String APPREG_NAME = "APP_REG";
        public static String APPLASTRUN_NAME = "APP_LR";
        #endregion

        #region SETTINGS CONSTANTS

        /// <summary>
        /// SettingsManager writes and reads these value names in the default RegistryManager
        /// location. Renaming one means values stored under the old name are no longer found.
        /// </summary>
        public static String SETTING_MINIMIZEONEXIT = "MINIMIZE_ON_EXIT";
        public static String SETTING_SCANSCHEDULE = "SCAN_SCHEDULE";
        public static String SETTING_SETRUNATSTARTUP = "RUN_AT_STARTUP";
        public static String SETTING_TASKSCHEDULER_NAME = "JalmeNix AutoScan";


        #endregion


        #region AV DATABASE CONSTANTS

        public static string AV_DATABASE_PATH = "https://www.avupdates.example/apps/LiveSec_AV/lsavdb.zip";


        #endregion
    }
}
