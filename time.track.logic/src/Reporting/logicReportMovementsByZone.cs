/*
 * Lists movements that carry coordinates, grouped by zone, for the zones the user selected. Before
 * reporting, it assigns a zone to each movement that has none yet, working from the employee and
 * the movement's position. It saves those assignments to the database in one batch, so later runs
 * skip them. It then copies the movements of each selected zone into result, and adds a zone to
 * selectedZones only when it has movements.
 */
using System;
using System.Collections;
using System.Data;
using time.track.logic;
using track.infrastructure.logging;

namespace Reporting
{
    public class logicReportMovementsByZone
    {      
        /// <summary>
        /// Both ref tables are rebuilt here, outside the try block, so they exist even if the query
        /// fails. The same result table is returned.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdZones, DataTable dtZones, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedZones)
        {    
                result = new DataTable();
                result.Columns.Add("idZones", typeof(string));
                result.Columns.Add("movementName", typeof(string));
                result.Columns.Add("idEmployees", typeof(string));
                result.Columns.Add("number", typeof(string));
                result.Columns.Add("name", typeof(string));
                result.Columns.Add("department", typeof(string));
                result.Columns.Add("date", typeof(string));
                result.Columns.Add("zone", typeof(string));

                selectedZones = new DataTable();
                selectedZones.Columns.Add("idZones", typeof(string));
                selectedZones.Columns.Add("name", typeof(string));

                try
                {
                    // Loads all movements with coordinates in the range. Rows whose idZones is
                    // null have not been assigned a zone yet.
                    DataTable dtMoveInZone = pLogic.DbMethods.GetMovementsWithCoordinates(searchStart, searchStop);
                    DataRow[] rows = dtMoveInZone.Select("idZones is null");
                    if (rows != null && rows.Length > 0)
                    {
                        string sqlZones = "";                       
                        foreach (var row in rows)
                        {
                            // Asks the core logic which zone the employee's position falls in. The
                            // reply is a string that may or may not be a GUID.
                            string zoneId = pLogic.Core.CheckActualEmployeeZone(row["idEmployees"].ToString(), row["latitude"].ToString(), row["longitude"].ToString(), false);
                            // A GUID that is listed in dtZones is set on the in-memory row, so it
                            // shows up in this run, and an update is queued. A GUID not in dtZones
                            // queues nothing. A non-GUID reply stores Guid.Empty in the database,
                            // but the in-memory row stays null and is not reported.
                            if (Guid.TryParse(zoneId, out _))
                            {
                                DataRow[] zoneRows = dtZones.Select("idZones = '" + zoneId + "'");
                                if (zoneRows != null && zoneRows.Length > 0)
                                {
                                    row["idZones"] = zoneId;
                                    sqlZones += string.Format("UPDATE Moviments SET idZones = '{0}' WHERE idMoviments = '{1}'; ", zoneId, row["idMoviments"]);
                                }
                            }
                            else
                                sqlZones += string.Format("UPDATE Moviments SET idZones = '{0}' WHERE idMoviments = '{1}'; ", Guid.Empty, row["idMoviments"]);
                        }
                        // All queued updates are sent in a single ExecuteQueries call, and only
                        // when there is at least one.
                        if (sqlZones != "")
                            pLogic.DbMethods.ExecuteQueries(sqlZones, false);
                    }
                    // Zones missing from dtZones, and zones with no movements, add nothing to
                    // either table.
                    foreach (string idZone in selectedIdZones)
                    {
                        DataRow[] foundZones = dtZones.Select(string.Format("idZones = '{0}'", idZone));
                        if (foundZones.Length > 0)
                        {
                            string zoneName = foundZones[0]["name"].ToString();
                            rows = dtMoveInZone.Select("idZones = '" + idZone + "'");                            
                            if (rows != null && rows.Length > 0)
                            {
                                selectedZones.Rows.Add(new object[] { idZone, zoneName });
                                foreach (var row in rows)
                                {
                                    // The date is formatted with Utils.DateTimeToString, and the
                                    // zone name from dtZones is repeated on every row.
                                    result.Rows.Add(new object[] { idZone, row["mtName"].ToString(), row["idEmployee"].ToString(), row["number"].ToString(),
                                                                        row["name"].ToString(), row["depName"].ToString(), Utils.DateTimeToString(Convert.ToDateTime(row["date"])), zoneName});
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("", ex);
                }
                return result;
        }
    }
}
