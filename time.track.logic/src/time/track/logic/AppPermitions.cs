/*
 * Extends Version with three on/off flags that the constructor parses from strings after the base
 * class has taken the version name, limits and app name. Each flag starts false and becomes true
 * only when System.Convert.ToBoolean reads its string as true. Null gives false. Any other text
 * throws, which the loader catches, logs and turns into false, so construction does not fail on
 * bad flag text.
 */
using track.infrastructure.logging;

namespace time.track.logic
{
    public class AppPermitions : Version
    {
        private bool _reportGO;
        private bool _allRolesAccess;

        private bool _elroro;

        public bool IsElroro => _elroro;

        public bool IsReportGO => _reportGO;

        public bool HasAllRolesAccess => _allRolesAccess;


        /// <summary>
        /// The flags are loaded one after another but independently, so a bad value in one leaves
        /// the others unaffected.
        /// </summary>
        public AppPermitions(string versionName, string elroro,string reportGO, string allRolesAccess, int devicesLimit, int usersLimit,string appName): base(versionName, devicesLimit, usersLimit, appName)
        {
            LoadElroroPermitions(elroro);
            LoadReportGOPermitions(reportGO);
            LoadAllRolesAccessPermitions(allRolesAccess);
        }

        private void LoadElroroPermitions(string elroro)
        {
            try
            {
                // For example 'true' or 'TRUE' sets the flag, 'false' or null leaves it false, and
                // 'yes' raises FormatException, which the general catch below handles.
                if (System.Convert.ToBoolean(elroro))
                {
                    _elroro = true;
                }
            }
            catch (System.InvalidCastException ex)
            {
                _elroro = false;
                AppLog.Log.Error("Error AppPermitions (LoadElroroConfigurations)!", (System.Exception)ex);
            }
            catch (System.Exception ex)
            {
                _elroro = false;
                AppLog.Log.Error("Error AppPermitions (LoadElroroConfigurations)!", ex);
            }
        }

        private void LoadReportGOPermitions(string reportGO)
        {
            try
            {
                if (System.Convert.ToBoolean(reportGO))
                {
                    _reportGO = true;
                }
            }
            catch (System.InvalidCastException ex)
            {
                _reportGO = false;
                AppLog.Log.Error("Error AppPermitions (LoadReportGOConfigurations)!", (System.Exception)ex);
            }
            catch (System.Exception ex)
            {
                _reportGO = false;
                AppLog.Log.Error("Error AppPermitions (LoadReportGOConfigurations)!", ex);
            }
        }

        /// <summary>
        /// The parameter name differs from the flag, but the value still sets the all-roles flag
        /// read through HasAllRolesAccess.
        /// </summary>
        private void LoadAllRolesAccessPermitions(string reportAllRoles)
        {
            try
            {
                if (System.Convert.ToBoolean(reportAllRoles))
                {
                    _allRolesAccess = true;
                }
            }
            catch (System.InvalidCastException ex)
            {
                _allRolesAccess = false;
                AppLog.Log.Error("Error AppPermitions (AllRolesAccessConfigurations)!", (System.Exception)ex);
            }
            catch (System.Exception ex)
            {
                _allRolesAccess = false;
                AppLog.Log.Error("Error AppPermitions (AllRolesAccessConfigurations)!", ex);
            }
        }
    }
}
