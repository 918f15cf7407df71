/*
 * Value sets shared by settings, exclusion lists, registration checks and message boxes; the tests
 * show names such as BIWEEKLY and FOLDER stored as text.
 */
namespace JalmeNix
{
    public enum SCAN_SCHEDULES
    {
        NONE,
        DAILY,
        WEEKLY,
        BIWEEKLY,
        MONTHLY
    }

    public enum EXCLUSION_ITEM_TYPE
    {
        FILE,
        FOLDER
    }

    public enum RegistrationStatus
    {
        Registered,
        Not_Registered,
        Expired,
        Invalid_Registration
    }

    public enum MessageNotificationType
    {
        OKONLY,
        OKCANCEL,
        YESNO
    }
}
