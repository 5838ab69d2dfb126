/*
 * Holds the application settings object (ParameterSettings) together with local-only values, and
 * moves settings between stored name/value rows and that object by reflection. LoadParameters
 * copies rows into the settings, skipping ignored names and translating stored names through
 * NameMappings. SaveParameters goes the other way, writing one UPDATE per changed property plus an
 * audit entry, all run as one batch. LoadConfigurationParametro derives the reporting period into
 * Utils and refreshes the company logo, and LoadAuxiliarParameters fills the month, year and
 * schedule-option lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using track.application.Dtos.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;

namespace time.track.logic
{
    public partial class Parameters
    {
        #region Declarations

        //NÃO ENVIA PARA A NUEVE (APLICACAO LOCAL)
        private static readonly HashSet<string> IgnoredProperties = new HashSet<string>
        {
            "TimeTrackPermitions", "DbConnected", "ServerVersion", "HardwareID", "AllAuxTab", "Months", "Years",
                            "SchedulesOperations", "AllDevices", "UserAutentication", "PicturesLocation", "AnvizSerialRelations", "AppVersionName"
                            
        };
        
        /// <summary>
        /// Keys are ParameterSettings property names and values are the names used in the stored
        /// Parameters rows. Loading looks up by value to find the property, and saving looks up by
        /// key to find the row name; e.g. the property RoundExtraHours is stored as extraHour3030.
        /// </summary>
        private static readonly Dictionary<string, string> NameMappings = new Dictionary<string, string>
        {
            { "HiddeExtraHoursOnDayWithSchedule", "hiddeExtraHours" },
            { "RoundExtraHours", "extraHour3030" },
            { "ExtraHourNightShift", "initHourNightShift" },
            { "ExtraHourNightShiftEnd", "endHourNightShift" },
            { "TimeToCheckOnStart", "timeCheckBefore" }

        };

        /// <summary>
        /// Gives the database access, cloud flags, current employee and client id that the loading,
        /// saving and logging below rely on.
        /// </summary>
        private readonly Logic _logic;
        private Dictionary<string, string> _anvizSerialRelations;

        #endregion

        #region Getters and Setters
        public ParameterSettings ParametersDto { get; set; }

        public bool DbConnected { get; set; } = true;

        /// <summary>
        /// Pasta das imagens
        /// </summary>
        public string PicturesLocation { get; set; } = "";

        public string ServerVersion { get; set; } = "0";

        public string HardwareID { get; set; } = "";

        public ArrayList Months { get; set; }

        public ArrayList Years { get; set; }

        public ArrayList SchedulesOperations { get; set; }

        public ArrayList AllDevices { get; set; }

        public bool IsClientAdmin { get; set; }

        public AppLanguage Language { get; set; }

        public Version TimeTrackPermitions { get; set; }

        //DB Final <Serial><ID_Device>
        public Dictionary<string, string> AnvizSerialRelations
        {
            get
            {
                // Created on first read, so the getter never returns null even when nothing was
                // assigned; assigning null only defers creation to the next read.
                if (_anvizSerialRelations == null)
                {
                    _anvizSerialRelations = new Dictionary<string, string>();
                }
                return _anvizSerialRelations;
            }
            set => _anvizSerialRelations = value;
        }

        /// <summary>
        /// Throws if TimeTrackPermitions has not been set; the version name passes through the
        /// shared text replacements before being returned.
        /// </summary>
        public string AppVersionName => Shared.ReplaceStrings(TimeTrackPermitions.AppVersionName);

        #endregion


        #region Construtor

        /// <summary>
        /// Starts with a default ParameterSettings that LoadParameters can later fill from stored
        /// rows.
        /// </summary>
        public Parameters(Logic logic)
        {
            _logic = logic;
            ParametersDto = new ParameterSettings();
        }

        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Always returns true. Forces Portuguese and automatic USB-finger loading, makes the
        /// pictures folder end in a backslash, then sets Utils.appStartDate and Utils.appEndDate
        /// from StartDayOfPeriod and NumberOfDaysToChangePeriod.
        /// </summary>
        public bool LoadConfigurationParametro(string pictures)
        {
            Language = AppLanguage.pt_PT;
            ParametersDto.AutoLoadUSBfingers = true;

            PicturesLocation = pictures;
            if (!PicturesLocation.EndsWith("\\")) { PicturesLocation += "\\"; }

            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            // StartDayOfPeriod is clamped to the month length: a value of 31 in a 30-day month
            // starts the period on day 30, and zero or less starts it on day 1.
            int days = DateTime.DaysInMonth(year, month);

            //Valida data mes anterior
            if (ParametersDto.StartDayOfPeriod > 0)
            {
                if (ParametersDto.StartDayOfPeriod > days) { Utils.appStartDate = new DateTime(year, month, days); } else { Utils.appStartDate = new DateTime(year, month, ParametersDto.StartDayOfPeriod); }
            }
            else
            {
                Utils.appStartDate = new DateTime(year, month, 1);
            }
            // A start day later than now falls in the previous month: with start day 20 and today
            // day 10, the start moves back one month to day 20.
            if (Utils.appStartDate > DateTime.Now) { Utils.appStartDate = Utils.appStartDate.AddMonths(-1); }

            // Once more than NumberOfDaysToChangePeriod days have passed since the start, the
            // period runs from the start to one second before today's midnight; otherwise the
            // previous full period is used. Example: with start day 1, 5 days and today day 3, the
            // period runs from last month's day 1 to one second before this month's day 1.
            if (DateTime.Now > Utils.appStartDate.AddDays(ParametersDto.NumberOfDaysToChangePeriod))
            {
                Utils.appEndDate = DateTime.Now.Date.AddSeconds(-1);
            }
            else
            {
                Utils.appStartDate = Utils.appStartDate.AddMonths(-1);
                Utils.appEndDate = Utils.appStartDate.AddMonths(1).AddSeconds(-1);
            }


            //Atualizar LOGO
            if (ParametersDto.CompanyLogo == "logo_timetrack.png" || ParametersDto.CompanyLogo == "report_logo.jpg"
                                                                   || ParametersDto.CompanyLogo == "company.jpg" || ParametersDto.CompanyLogo == "logologic.png")
            {
                // Each of the four listed names clears the bytes, bitmap and image together.
                ParametersDto.CompanyLogoBytes = null;
                ParametersDto.CompanyLogoBitmap = null;
                ParametersDto.CompanyLogoImage = null;
            }
            else
            {
                // Any other logo name loads the picture stored under
                // AppIdentifiers.DefaultCompanyPhoto; when none is found, the current logo fields
                // are left untouched.
                EmployeePictureDto pic = _logic.Database.GetEmployeePictureDtoByEmployee(AppIdentifiers.DefaultCompanyPhoto);
                if (pic != null && pic.ImageBytes != null)
                {
                    ParametersDto.CompanyLogoBytes = pic.ImageBytes;
                    // Bitmap and image are cleared alongside the new bytes, leaving the bytes as
                    // the only logo form set.
                    ParametersDto.CompanyLogoBitmap = null;
                    ParametersDto.CompanyLogoImage = null;
                }
            }
            // The cloud-send flag is taken from _logic.Parameters rather than from this object's
            // ParametersDto.
            _logic.DbMethods.SetSendToCloud(_logic.Parameters.ParametersDto.SendToCloud);

            return true;
        }

        /// <summary>
        /// Writes into parameters.ParametersDto, not this instance's, and returns the same object.
        /// Properties are matched case-insensitively, and names matching no writable property are
        /// dropped silently.
        /// </summary>
        public Parameters LoadParameters(Parameters parameters, List<ParameterDto> parametersList)
        {
            try
            {
                foreach (ParameterDto param in parametersList)
                {
                    var paramName = param.Name;
                    // The ignore check uses the stored name, before any mapping.
                    if (IgnoredProperties.Contains(paramName))
                    {
                        continue;
                    }
                    if (NameMappings.ContainsValue(paramName))
                    {
                        // Reverse lookup by value, e.g. a row named extraHour3030 sets
                        // RoundExtraHours.
                        paramName = NameMappings
                                    .FirstOrDefault(x => x.Value == paramName).Key;
                    }

                    var paramValue = param.Value;

                    var property = typeof(ParameterSettings)
                        .GetProperty(paramName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                    if (property != null && property.CanWrite)
                    {
                        try
                        {
                            // Language properties take 'pt-PT' style codes through
                            // GetEnumLanguage, since ChangeType cannot turn such text into the
                            // enum.
                            if (property.PropertyType.Name == "AppLanguage")
                            {
                                property.SetValue(parameters.ParametersDto, GetEnumLanguage(paramValue));
                            }
                            else
                            {
                                // Convert.ChangeType uses the current culture, so numeric and date
                                // text must match it. A value that fails conversion is logged at
                                // debug level, and that one property keeps its previous value.
                                object convertedValue = Convert.ChangeType(paramValue, property.PropertyType);
                                property.SetValue(parameters.ParametersDto, convertedValue); // Insere o valor no ParameterSettings
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Debug($"Erro ao converter o valor do parâmetro {paramName}: {ex.Message}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside a single conversion, e.g. a null list; parameters
                // is still returned with whatever was set before the failure.
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return parameters;
        }

        /// <summary>
        /// Returns 1 when nothing changed, otherwise the result of executing the batch. Each
        /// changed property outside IgnoredProperties yields one UPDATE statement and one audit
        /// entry holding its old and new values under the stored name.
        /// </summary>
        public int SaveParameters(ParameterSettings oldParametersDto, ParameterSettings newParametersDto) 
        { 
            var modifiedProperties = SharedUtils.GetModifiedProperties(oldParametersDto, newParametersDto);
            if (modifiedProperties.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                // Sets the session date format so that date literals in the batch are read in
                // year-month-day order.
                sb.AppendLine("SET DATEFORMAT ymd");
                foreach (var propName in modifiedProperties)
                {
                    var prop = typeof(ParameterSettings).GetProperty(propName);
                    var oldValue = prop.GetValue(oldParametersDto);
                    var newValue = prop.GetValue(newParametersDto);

                    var cloudParamName = propName;

                    // Unlike loading, the ignore check here uses the property name, before
                    // mapping.
                    if (IgnoredProperties.Contains(cloudParamName))
                    {
                        continue;
                    }

                    if (NameMappings.ContainsKey(cloudParamName))
                    {
                        cloudParamName = NameMappings[cloudParamName];
                    }

                    // Single quotes are doubled for the SQL literal, e.g. it's becomes 'it''s'; a
                    // null new value is written as an empty string.
                    string sqlValue = newValue?.ToString().Replace("'", "''");
                    // The name comparison ignores case and accents, so a row stored as
                    // timecheckbefore also matches timeCheckBefore.
                    string query = $"UPDATE [Parameters] SET value = '{sqlValue}', updatedAt = '{Utils.DateTimeNowToString()}' WHERE name COLLATE Latin1_General_CI_AI = '{cloudParamName}';";


                    sb.AppendLine(query);

                    var auditLogStart = new AuditLogDto
                    {
                        IdEmployees = _logic.EmployeeDetails.Employee.IdEmployees,
                        IpAddress = _logic.Database.GenericRepository.IpAddress,
                        TableName = "Parameters",
                        Action = "Update",
                        ActionDate = DateTime.Now,
                        OldValues = Newtonsoft.Json.JsonConvert.SerializeObject(
                            new Dictionary<string, object> { { cloudParamName, oldValue } }),
                        NewValues = Newtonsoft.Json.JsonConvert.SerializeObject(
                            new Dictionary<string, object> { { cloudParamName, newValue } }),
                        App = _logic.Database.GenericRepository.App,
                        Browser = _logic.Database.GenericRepository.BrowserInfo,
                        Device = _logic.Database.GenericRepository.DeviceInfo
                    };

                    // Each audit entry is added inside the loop, before the batch of updates is
                    // executed.
                    _logic.Database.AddAuditLogDto(auditLogStart);
                }
                return _logic.DbMethods.ExecuteQueries(sb.ToString(), false);
            }

            return 1;
        }


        /// <summary>
        ///   Converte a respectiva string num AppLanguage
        /// </summary>
        public AppLanguage GetEnumLanguage(string lang)
        {
            // Matching is exact and case-sensitive: 'en-GB' maps, but 'en-gb' or 'en' falls to the
            // default.
            switch (lang)
            {
                case "pt-PT":
                    return AppLanguage.pt_PT;
                case "en-GB":
                    return AppLanguage.en_GB;
                case "fr-FR":
                    return AppLanguage.fr_FR;
                case "es-ES":
                    return AppLanguage.es_ES;
                default:
                    // The warning is prefixed with the client id only when the cloud is in use,
                    // and Portuguese is returned.
                    AppLog.Log.Warn((_logic.UseCloud ? _logic.ClientId : "") + " Unable to regognize app language from parameters! pt-PT assumed");
                    return AppLanguage.pt_PT;

            }
        }

        /// <summary>
        ///   Converte um AppLanguage para a respectiva string
        /// </summary>
        public string GetStringLanguage(AppLanguage enumLang)
        {
            // Inverse of GetEnumLanguage for the four values; anything else becomes 'pt-PT'.
            switch (enumLang)
            {
                case AppLanguage.pt_PT:
                    return "pt-PT";
                case AppLanguage.en_GB:
                    return "en-GB";
                case AppLanguage.fr_FR:
                    return "fr-FR";
                case AppLanguage.es_ES:
                    return "es-ES";
                default:
                    return "pt-PT";
            }
        }

        public void LoadAuxiliarParameters()
        {
            // Replaces any serial relations loaded earlier with an empty map.
            AnvizSerialRelations = new Dictionary<string, string>();
            // Month names come from the localized resources in January-to-December order, so index
            // 0 is January.
            Months = new ArrayList { Resx.January, Resx.February, Resx.March, Resx.April, Resx.May,
                    Resx.June, Resx.July, Resx.August, Resx.September, Resx.October,
                    Resx.November, Resx.December };

            // Covers 21 consecutive years centred on the current one, from ten years back to ten
            // years ahead.
            var year = DateTime.Now.Year - 10;
            Years = new ArrayList();
            for (int i = 0; i < 21; i++)
            {
                Years.Add(year);
                year++;
            }

            // Twelve localized options, from every day to every Sunday, kept in this order.
            SchedulesOperations = new ArrayList { Resx.EveryDay, Resx.EveryWorkingDay, Resx.EveryWeekend,
                                                  Resx.AllOddWeeks, Resx.AllEvenWeeks, Resx.EveryMonday, Resx.EveryTuesday, Resx.EveryWednesday, Resx.EveryThursday,
                                                  Resx.EveryFriday, Resx.EverySaturday, Resx.EverySunday };
        }

        #endregion

        #region Enums

        /// <summary>
        /// GetEnumLanguage and GetStringLanguage map these values to and from 'pt-PT', 'en-GB',
        /// 'fr-FR' and 'es-ES'.
        /// </summary>
        public enum AppLanguage { pt_PT, en_GB, fr_FR, es_ES }; 
        public enum OutsTypes { HOLIDAY, VACATION, ABSENCE };

        #endregion

    }
}
