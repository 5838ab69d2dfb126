/*
 * Finds an employee's schedule for a calendar day or for the instant of a movement, and works out
 * which zone a movement or a pair of coordinates falls in. Schedules come from
 * GetSchedulesDictionary over a window reaching one day either side of the requested day, keyed by
 * date. GetZoneName uses the movement's stored zone id when it has one. Otherwise it sends the
 * coordinates to GetZoneDtoByCoordinates, which builds circles and polygons from each available
 * zone's geofence rows, tests the point against them and passes the first match to
 * ValidateZoneSchedule. GetZoneName then writes the resolved zone id back onto the movement and
 * saves it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using track.infrastructure.logging;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.domain.Enums;
using track.resources.Resources.Localization;

namespace time.track.logic
{
	public partial class Core
	{
		/// <summary>
		/// Gives access to the cached auxiliary tables, the database layer and the cloud settings
		/// that the zone lookup reads.
		/// </summary>
		private readonly Logic _logic;
		private int idCoreSchedulesCount;

		public ScheduleDto GetScheduleFromDate(string idEmployees, DateTime date)
		{
			// Guid.Parse throws on a null string or one that is not a GUID, so this overload never
			// reaches the lookup with bad input.
			return GetScheduleFromDate(Guid.Parse(idEmployees), date);
		}

		public ScheduleDto GetScheduleFromDate(Guid idEmployees, DateTime date)
		{
			// Truncating to midnight makes the key lookup below compare against the day itself,
			// even when the caller passes a time of day.
			date = date.Date;
			// For a day D the range runs from D-1 to the value SharedUtils.GetEndDay gives for
			// D+1.
			Dictionary<DateTime, ScheduleDto> employeeSchedules = GetSchedulesDictionary(idEmployees, date.AddDays(-1), SharedUtils.GetEndDay(date.AddDays(1)));

			if (employeeSchedules.ContainsKey(date))
			{
				return employeeSchedules[date];
			}
			else
			{
				// Days without a schedule yield an empty ScheduleDto rather than null.
				return new ScheduleDto();
			}
		}

        public ScheduleDto GetScheduleFromMovementDate(Guid idEmployees, DateTime movementDate)
        {
			Guid employeeId = idEmployees;
			DateTime lastDayDate = movementDate.Date;
			// Also loads the day before so that schedules starting on the previous day are covered
			Dictionary<DateTime, ScheduleDto> employeeSchedules = GetSchedulesDictionary(employeeId, lastDayDate.AddDays(-1), SharedUtils.GetEndDay(movementDate.AddDays(1)));

			foreach (KeyValuePair<DateTime, ScheduleDto> e in employeeSchedules)
			{
				// Both bounds are inclusive; if windows of adjacent days overlap, the first entry
				// the loop reaches wins.
				if (movementDate >= e.Value.StartOfDay && movementDate <= e.Value.EndOfDay)
				{
					return e.Value;
				}
			}

			return new ScheduleDto();
        }

        public string GetZoneName(MovementDto movementDto, EmployeeDto employeeDto = null)
		{
			string zoneName = string.Empty;
			ZoneDto zoneFound = null;

			// With no cached zones the name stays empty and the movement is neither resolved nor
			// saved.
			if (_logic.AuxiliarTables.Zones != null && _logic.AuxiliarTables.Zones.Count > 0)
			{
				// A stored zone id takes priority and is resolved from the cache only, with no
				// database write.
				if (movementDto.IdZones != null)
				{
					zoneFound = _logic.AuxiliarTables.Zones.FirstOrDefault(x => x.IdZones == movementDto.IdZones);
					if (zoneFound != null)
						zoneName = zoneFound.Name ?? string.Empty;
				}
				else if (movementDto.Latitude != 0 && movementDto.Latitude != null && movementDto.Longitude != 0 && movementDto.Longitude != null)
				{
					// checkHour is false, so a zone is matched whatever its hour window; the
					// nullable doubles are turned back into strings and reparsed by
					// SharedUtils.GetDouble.
					var result = GetZoneDtoByCoordinates(employeeDto, movementDto.Latitude.ToString(), movementDto.Longitude.ToString(), false);

					if (result.Success)
					{
						zoneFound = result.Data;
						zoneName = result.Data.Name;

						movementDto.IdZones = result.Data.IdZones;
					}
					else
					{
						// Guid.Empty is not null, so later calls for this movement take the id
						// branch instead of repeating the geofence search.
						movementDto.IdZones = Guid.Empty;
					}

					// The movement is saved whether or not a zone was found.
					_logic.Database.UpdateMovementDto(movementDto);
				}
			}

			return zoneName;
		}

		public ResultDto<ZoneDto> GetZoneDtoByCoordinates(EmployeeDto employee, string latitude, string longitude, bool checkHour = true)
		{
			// Returned when no geofence contains the point or when an exception is caught.
			ResultDto<ZoneDto> resultDto = new ResultDto<ZoneDto>() { Success = false, ErrorType = ErrorType.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime, ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime };
			try
			{
				// The literal "0" is rejected here; forms such as "0.0" pass this test but are
				// caught by the numeric check after parsing.
				if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude) || latitude == "0" || longitude == "0")
				{
					return new ResultDto<ZoneDto>() { Success = false, ErrorType = ErrorType.CoordinatesNotValid, ErrorMessage = Resx.CoordinatesNotValid };
				}

				double latitudeDouble = SharedUtils.GetDouble(latitude);
				double longitudeDouble = SharedUtils.GetDouble(longitude);

				if (latitudeDouble == 0 || longitudeDouble == 0)
				{
					return new ResultDto<ZoneDto>() { Success = false, ErrorType = ErrorType.CoordinatesNotValid, ErrorMessage = Resx.CoordinatesNotValid };
				}

				// Prefixes log lines with the client id only in cloud mode.
				string clientGuid = _logic.UseCloud ? _logic.ClientId + " " : "";
				AppLog.Log.Debug($"{clientGuid}Check actual employee zone: {latitude} {longitude}");

				List<Polygons> polygonsCheck = new List<Polygons>();

				List<ZoneDto> zonesAvailable = null;
				if (employee != null)
				{
					// AllowAllZones equal to 1 uses the whole cached list; any other value queries
					// only the zones assigned to the employee.
					zonesAvailable = employee.AllowAllZones == 1 ? _logic.AuxiliarTables.Zones : _logic.Database.GetZoneListDtoByEmployee(employee.IdEmployees);
				}
				else
				{
					// Without an employee, movements are allowed in all zones
					zonesAvailable = _logic.AuxiliarTables.Zones;
				}

				if (zonesAvailable == null || zonesAvailable.Count == 0)
				{
					// There are no zones available, so we return an error
					return new ResultDto<ZoneDto>() { Success = false, ErrorType = ErrorType.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime, ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime };
				}

				foreach (var zone in zonesAvailable)
				{
					// One database query runs per available zone.
					List<ZoneGeofenceDto> polygons = _logic.Database.GetZoneGeofenceListDtoByZone(zone.IdZones);
					if (polygons != null)
					{
						foreach (var polygon in polygons)
						{
							if (polygon != null && !string.IsNullOrWhiteSpace(polygon.Coordinates))
							{
								// Geofence rows sharing an IdPolygons are merged into one shape,
								// each row adding one point; four rows with the same id make a
								// four-vertex polygon. Type, radius and zone are taken from the
								// first row seen.
								Polygons polygonFound = polygonsCheck.FirstOrDefault(x => x.idPolygons == polygon.IdPolygons);
								if (polygonFound == null)
								{
									polygonFound = new Polygons
									{
										idPolygons = polygon.IdPolygons,
										idZones = polygon.IdZones,
										type = polygon.Type,
										radius = polygon.Radius.ToString(),
										coordinates = new List<Coordinates>()
									};
									polygonsCheck.Add(polygonFound);
								}
								polygonFound.coordinates.Add(new Coordinates
								{
									coordinates = polygon.Coordinates
								});
							}
						}
					}
				}

				if (polygonsCheck.Count > 0)
				{
					foreach (var poligno in polygonsCheck)
					{
						if (poligno.coordinates == null || poligno.coordinates.Count == 0)
							continue;

						// A circle uses only its first point, read as "lat,lon", as the centre,
						// and its radius is treated as metres.
						if (string.Equals(poligno.type, "circle", StringComparison.OrdinalIgnoreCase))
						{
							var coord = poligno.coordinates.FirstOrDefault();
							if (coord == null || string.IsNullOrWhiteSpace(coord.coordinates))
								continue;

							var coordParts = coord.coordinates.Split(',');
							if (coordParts.Length < 2)
								continue;

							double centerLat = SharedUtils.GetDouble(coordParts[0].Trim());
							double centerLon = SharedUtils.GetDouble(coordParts[1].Trim());
							double radius = SharedUtils.GetDouble(poligno.radius);

							if (centerLat == 0 || centerLon == 0 || radius <= 0)
								continue;

							// GetDistance returns in KM, convert to meters
							double distance = Utils.GetDistance(latitudeDouble, longitudeDouble, centerLat, centerLon) * 1000;
							// For example, a distance of 0.12 km becomes 120 m and matches a
							// radius of 150; a distance equal to the radius does not match.
							if (distance < radius)
							{
								var zoneCircle = zonesAvailable.FirstOrDefault(x => x.IdZones == poligno.idZones);
								if (zoneCircle != null)
								{
									AppLog.Log.Debug($"{clientGuid} Found zone: {zoneCircle.Name}");
									// The first matching shape returns at once, even if its hour
									// check fails, so later shapes are never tried.
									return ValidateZoneSchedule(zoneCircle, checkHour);
								}
							}
						}
						else
						{
							List<PointF> points = new List<PointF>();
							foreach (var coord in poligno.coordinates)
							{
								if (string.IsNullOrWhiteSpace(coord.coordinates))
									continue;

								string[] coordParts = coord.coordinates.Split(',');
								if (coordParts.Length < 2)
									continue;

								double lat = SharedUtils.GetDouble(coordParts[0].Trim());
								double lon = SharedUtils.GetDouble(coordParts[1].Trim());

								if (lat != 0 && lon != 0)
								{
									// Latitude becomes X and longitude Y, in single precision;
									// points with a zero latitude or longitude are dropped.
									points.Add(new PointF(Convert.ToSingle(lat), Convert.ToSingle(lon)));
								}
							}

							// A shape with fewer than three usable points is skipped.
							if (points.Count >= 3 && Utils.IsCurrentLocationInPolygon(points.ToArray(), new PointF(Convert.ToSingle(latitudeDouble), Convert.ToSingle(longitudeDouble))))
							{
								var zone = zonesAvailable.FirstOrDefault(x => x.IdZones == poligno.idZones);
								if (zone != null)
								{
									AppLog.Log.Debug($"{clientGuid} Found zone: {zone.Name}");
									return ValidateZoneSchedule(zone, checkHour);
								}
							}
						}
					}
				}

				return resultDto;
			}
			catch (Exception exception)
			{
				// On any exception the default not-allowed result is returned.
				AppLog.Log.Error("Error in GetZoneDtoByCoordinates", exception);
			}
			return resultDto;
		}

        private ResultDto<ZoneDto> ValidateZoneSchedule(ZoneDto zoneDto, bool checkHour)
		{
			if (!checkHour)
			{
				return new ResultDto<ZoneDto>() { Success = true, Data = zoneDto };
			}

			// Only the time part of the zone's hours is used, placed on today's date.
			DateTime startHour = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, zoneDto.StartHour.Hour, zoneDto.StartHour.Minute, zoneDto.StartHour.Second);
			DateTime endHour = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, zoneDto.EndHour.Hour, zoneDto.EndHour.Minute, zoneDto.EndHour.Second);
			// A window whose end is earlier than its start crosses midnight; for example 22:00 to
			// 06:00 becomes yesterday 22:00 to today 06:00 up to the end hour, else today 22:00 to
			// tomorrow 06:00.
			if (endHour < startHour)
			{
				if (DateTime.Now <= endHour)
					startHour = startHour.AddDays(-1);
				else
					endHour = endHour.AddDays(1);
			}
			// Both bounds are inclusive, so a time after midnight such as 02:00 is accepted inside
			// a 22:00 to 06:00 window.
			if (DateTime.Now < startHour || DateTime.Now > endHour)
			{
				// This error type differs from the no-zone one, so callers can tell a zone found
				// outside its hours from a point in no zone.
				return new ResultDto<ZoneDto>() { Success = false, ErrorType = ErrorType.ItIsNotPermittedToMoveInThisAreaAtThisTime, ErrorMessage = Resx.ItIsNotPermittedToMoveInThisAreaAtThisTime };
			}

			return new ResultDto<ZoneDto>() { Success = true, Data = zoneDto };

        }
    }
}
