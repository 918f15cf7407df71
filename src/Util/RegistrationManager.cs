/*
 * Works out the application's licence state from values kept through RegistryManager, and creates
 * those values on a first run. CheckRegistrationStatus first compares the stored last-run ticks
 * with the current UTC time and records this run. It then creates an app key if none exists.
 * Finally it either verifies a stored registration key and its term, or measures the trial from
 * the first-run ticks. A registration key is verified by rebuilding it from a hash of the app key,
 * the same way ValidateRegistrationCode does, but that method neither touches the registry nor
 * shows messages.
 */
using System;
using System.Windows.Forms;
using JalmeNix;

namespace Util
{
    public class RegistrationManager
    {
        public static RegistrationStatus CheckRegistrationStatus()
        {
            RegistryManager rm = new RegistryManager();

            string appKey = rm.Read(Constants.APPKEY_NAME);
            string registrationKey = rm.Read(Constants.APPREGKEY_NAME);
            string tickCount = rm.Read(Constants.APPINIT_NAME);
            string registrationTimestamp = rm.Read(Constants.APPREG_NAME);
            string lastRunTimestamp = rm.Read(Constants.APPLASTRUN_NAME);

            // A missing or unparsable last-run value leaves 0, which passes this check. A stored
            // value later than now means the clock is behind the last recorded run, and the method
            // stops with Invalid_Registration.
            long lastRun = 0;
            long.TryParse(lastRunTimestamp, out lastRun);
            if (lastRun > DateTime.UtcNow.Ticks)
            {
                Common.ShowNotification("Invalid Registration info detected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return RegistrationStatus.Invalid_Registration;
            }
            else
            {
                lastRun = DateTime.UtcNow.Ticks;
                lastRunTimestamp = lastRun.ToString();
                if (!rm.Write(Constants.APPLASTRUN_NAME, lastRunTimestamp))
                {
                    Common.ShowNotification("Unable to read/write configuration settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return RegistrationStatus.Not_Registered;
                }
            }

            if (string.IsNullOrEmpty(appKey))
            {
                // On a first run, the current UTC ticks both seed the app key and are stored under
                // APPINIT_NAME as the trial start, so the trial count below begins at this moment.
                tickCount = DateTime.UtcNow.Ticks.ToString();

                appKey = CodeGenerator.GetUniqueNumericKeyOfLength(string.Format("{0}::{1}", Constants.APPID, tickCount), Constants.MAXSIZE_APPKEY);

                if (!rm.Write(Constants.APPINIT_NAME, tickCount))
                {
                    Common.ShowNotification("Unable to read/write configuration settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return RegistrationStatus.Not_Registered;
                }
                if (!rm.Write(Constants.APPKEY_NAME, appKey))
                {
                    Common.ShowNotification("Unable to read/write configuration settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return RegistrationStatus.Not_Registered;
                }
            }
            if (registrationKey != null)
            {
                // The first three characters are a decimal offset, and the two characters at
                // offset+3 are the duration code. With code 005 the key reads 005, then the first
                // five hash characters, then the duration, then the rest of the hash, which is
                // what the two Insert calls rebuild.
                string days = registrationKey.Substring(0, 3);
                int code;
                if (int.TryParse(days, out code))
                {
                    string duration = registrationKey.Substring(code + 3, 2);
                    if (!string.IsNullOrEmpty(duration))
                    {
                        string key = HashGenerator.GenerateHash(Constants.APPKEY_FORHASH, appKey);
                        key = key.Insert(code, duration);
                        key = key.Insert(0, string.Format("{0:000}", code));

                        if (!registrationKey.Equals(key))
                        {
                            Common.ShowNotification("Invalid Registration info detected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return RegistrationStatus.Invalid_Registration;
                        }

                        int days_lic = 0;
                        int code_lic = 0;
                        // Two digits mean years of 365 days, so 02 gives 730. A followed by a
                        // digit means months of 31 days, so A3 gives 93. Any other code, or 00,
                        // leaves days_lic at 0, and the key is reported invalid even though its
                        // hash matched.
                        if (int.TryParse(duration, out code_lic))
                        {
                            days_lic = 365 * code_lic;
                        }
                        else
                        {
                            char monthDigit = duration[0];
                            if (monthDigit.ToString().ToLower() == "a")
                            {
                                int.TryParse(duration[1].ToString(), out code_lic);
                                days_lic = 31 * code_lic;
                            }
                        }

                        if (days_lic > 0)
                        {
                            if (string.IsNullOrEmpty(registrationTimestamp))
                            {
                                Common.ShowNotification("Invalid Registration info detected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return RegistrationStatus.Invalid_Registration;
                            }
                            long regBase = 0;
                            long.TryParse(registrationTimestamp, out regBase);
                            // The ticks are stored from DateTime.UtcNow and compared against
                            // UtcNow. An unparsable value becomes tick 0, the start of year 1,
                            // which makes the licence expired.
                            DateTime regDateBase = new DateTime(regBase);

                            TimeSpan ts = DateTime.UtcNow - regDateBase;
                            if (ts.TotalDays > days_lic)
                                return RegistrationStatus.Expired;

                            return RegistrationStatus.Registered;
                        }
                        else
                        {
                            Common.ShowNotification("Invalid Registration info detected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return RegistrationStatus.Invalid_Registration;
                        }
                    }
                    else
                    {
                        Common.ShowNotification("Invalid Registration info detected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return RegistrationStatus.Invalid_Registration;
                    }
                }
                else
                {
                    Common.ShowNotification("Invalid Registration info detected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return RegistrationStatus.Invalid_Registration;
                }
            }
            else
            {
                long initBase = 0;
                // Missing or unparsable trial ticks become 0, so elapsed time counts from year 1
                // and the trial is reported expired. Within MAXDAYS_TRIAL the method falls through
                // to Not_Registered.
                long.TryParse(tickCount, out initBase);
                DateTime initDateBase = new DateTime(initBase);
                if ((DateTime.UtcNow - initDateBase).TotalDays > Constants.MAXDAYS_TRIAL)
                    return RegistrationStatus.Expired;
            }

            return RegistrationStatus.Not_Registered;
        }

        /// <summary>
        /// Checks a candidate key against an app key by the same rebuild as
        /// CheckRegistrationStatus. It returns false when the first three characters are not a
        /// number or when the rebuilt key differs.
        /// </summary>
        public static bool ValidateRegistrationCode(string registrationKey, string appKey)
        {
            string days = registrationKey.Substring(0, 3);
            int code;

            if (int.TryParse(days, out code))
            {
                string duration = registrationKey.Substring(code + 3, 2);
                if (!string.IsNullOrEmpty(duration))
                {
                    string key = HashGenerator.GenerateHash(Constants.APPKEY_FORHASH, appKey);
                    key = key.Insert(code, duration);
                    key = key.Insert(0, string.Format("{0:000}", code));

                    if (registrationKey.Equals(key))
                        return true;
                }
            }
            return false;
        }
    }
}
