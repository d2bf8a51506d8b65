/*
 * Resolves which configured zone a location falls in and whether a movement there is allowed, and
 * finds the schedule window around a movement time. GetZoneName uses the movement's stored zone id
 * when it has one; otherwise it resolves the zone from the coordinates through
 * GetZoneDtoByCoordinates and saves the result back onto the movement. GetZoneDtoByCoordinates
 * checks the coordinates, picks the candidate zones, groups their geofence rows into shapes, and
 * tests circles by distance and other shapes by point-in-polygon. The first matching shape's zone
 * is passed through ValidateZoneSchedule, which can also check the current time against the zone's
 * hours. The zone lookups share the cached _logic.AuxiliarTables.Zones list.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.application.Logic.Objects;
using System.Drawing;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Loads schedules from the day before the movement up to GetEndDay of the day after, so a
        /// shift that began the previous day or ends the next day can still cover the movement. The
        /// first schedule whose StartOfDay to EndOfDay range holds the exact timestamp, ends
        /// included, is returned.
        /// </summary>
        public ScheduleDto GetScheduleFromMovementDate(Guid idEmployees, DateTime movementDate)
        {
            var employeesId = idEmployees;
            var movementDay = movementDate.Date;
            var schedules = GetSchedulesDictionary(employeesId, movementDay.AddDays(-1), AppConstants.GetEndDay(movementDate.AddDays(1)));
            foreach (var schedule in schedules)
            {
                if (movementDate >= schedule.Value.StartOfDay && movementDate <= schedule.Value.EndOfDay)
                {
                    return schedule.Value;
                }
            }

            // When no schedule covers the time, callers get an empty default instance instead of
            // null.
            return new ScheduleDto();
        }

        /// <summary>
        /// Returns an empty string when the zone table is null or empty, or when the movement has
        /// neither a zone id nor nonzero coordinates. When it has to resolve the zone from
        /// coordinates, it also persists the movement.
        /// </summary>
        public string GetZoneName(MovementDto movementDto, EmployeeDto employeeDto = null)
        {
            string zoneName = string.Empty;
            if (_logic.AuxiliarTables.Zones != null && _logic.AuxiliarTables.Zones.Count > 0)
            {
                if (movementDto.IdZones.HasValue)
                {
                    // A zone id that is missing from the cached table gives an empty name, not an
                    // error.
                    zoneName = _logic.AuxiliarTables.Zones.FirstOrDefault(x => x.IdZones == movementDto.IdZones)?.Name ?? string.Empty;
                }
                else
                {
                    // A latitude or longitude of exactly 0 is treated as missing, so no lookup and
                    // no update happen.
                    if (movementDto.Latitude.HasValue && movementDto.Latitude != 0 && movementDto.Longitude.HasValue && movementDto.Longitude != 0)
                    {
                        // checkHour is false here, so only geometry decides the name and the
                        // zone's hours are ignored.
                        var zoneRes = GetZoneDtoByCoordinates(employeeDto, movementDto.Latitude.ToString(), movementDto.Longitude.ToString(), false);
                        if (zoneRes.Success)
                        {
                            zoneName = zoneRes.Data.Name;
                            movementDto.IdZones = zoneRes.Data.IdZones;
                            _logic.CrudService.Update(movementDto);
                        }
                        else
                        {
                            // Guid.Empty records that no zone matched. Because IdZones then has a
                            // value, later calls take the id branch and return an empty name
                            // without testing the coordinates again.
                            movementDto.IdZones = Guid.Empty;
                            _logic.CrudService.Update(movementDto);
                        }
                    }
                }
            }

            return zoneName;
        }

        /// <summary>
        /// Every failure returns Success false with an error type, and the catch turns any
        /// exception into MovementNotAllowedInZone. Success carries the matched zone only if
        /// ValidateZoneSchedule also accepts it.
        /// </summary>
        public ResultDto<ZoneDto> GetZoneDtoByCoordinates(EmployeeDto employee, string latitude, string longitude, bool checkHour)
        {
            try
            {
                // Validar coordenadas nulas o vacías
                if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude) ||
                    latitude == "0" || longitude == "0")
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.CoordinatesNotValid,
                        ErrorMessage = Resx.CoordinatesNotValid
                    };
                }

                // Parsear coordenadas
                double currentLatitude = Conversions.GetDouble(latitude, 0);
                // The second zero check catches strings that pass the first check but parse to 0,
                // such as "0.0", which is not equal to "0" as a string.
                double currentLongitude = Conversions.GetDouble(longitude, 0);

                // Validar coordenadas parseadas
                if (currentLatitude == 0 || currentLongitude == 0)
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.CoordinatesNotValid,
                        ErrorMessage = Resx.CoordinatesNotValid
                    };
                }

                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Check actual employee zone: " + latitude + " " + longitude);
                var polygons = new List<Polygons>();
                List<ZoneDto> zonesDto;
                if (employee != null)
                {
                    // AllowAllZones equal to 1 gives the employee every cached zone; any other
                    // value limits the search to the zones the repository assigns to that
                    // employee. With no employee, every cached zone is a candidate.
                    zonesDto = employee.AllowAllZones == 1 
                        ? _logic.AuxiliarTables.Zones 
                        : _logic.ZoneRepository.GetZoneListDtoByEmployee(employee.IdEmployees);
                }
                else
                {
                    zonesDto = _logic.AuxiliarTables.Zones;
                }
                    
                
                
                // Validar si hay zonas disponibles
                if (zonesDto == null || zonesDto.Count == 0)
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.MovementNotAllowedInZone,
                        ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                    };
                }

                foreach (var zoneDto in zonesDto)
                {
                    // Runs one query per candidate zone. Each geofence row adds one coordinate
                    // string to a shape.
                    var polygonsEntity = _logic.CrudService.GetByColumn<ZoneGeofenceDto>(zoneDto.IdZones, "idZones").ToList();
                    if (polygonsEntity == null) continue;

                    foreach (var polygon in polygonsEntity)
                    {
                        // Validar que el polígono y sus coordenadas no sean nulos
                        if (polygon == null || string.IsNullOrWhiteSpace(polygon.Coordinates))
                            continue;

                        // Rows that share IdPolygons are merged into one Polygons entry. Its type,
                        // zone and radius come from the first row seen for that id.
                        var vPolygons = polygons.FirstOrDefault(x => x.idPolygons == polygon.IdPolygons);
                        if (vPolygons == null)
                        {
                            vPolygons = new Polygons
                            {
                                idPolygons = polygon.IdPolygons,
                                idZones = polygon.IdZones,
                                type = polygon.Type,
                                radius = polygon.Radius.ToString(),
                                coordinates = new List<Coordinates>()
                            };
                            polygons.Add(vPolygons);
                        }

                        var vCoordinates = new Coordinates
                        {
                            coordinates = polygon.Coordinates
                        };
                        vPolygons.coordinates.Add(vCoordinates);
                    }
                }

                // Candidate zones with no usable geofence rows end up here as not allowed.
                if (polygons.Count <= 0)
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.MovementNotAllowedInZone,
                        ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                    };
                }

                // Shapes are tested in the order they were built, zone order first and then row
                // order. The first hit wins, so where zones overlap, the earlier one is returned.
                foreach (var poligno in polygons)
                {
                    // Validar que el polígono tenga coordenadas
                    if (poligno.coordinates == null || poligno.coordinates.Count == 0)
                        continue;

                    // A circle uses only its first coordinate row, read as "latitude,longitude"
                    // for the centre. Its size comes from the radius.
                    if (string.Equals(poligno.type, "circle", StringComparison.OrdinalIgnoreCase))
                    {
                        var coordEntity = poligno.coordinates.FirstOrDefault();
                        
                        // Validar coordenadas del círculo
                        if (coordEntity == null || string.IsNullOrWhiteSpace(coordEntity.coordinates))
                            continue;

                        string[] coordinates = coordEntity.coordinates.Split(',');
                        
                        // Validar que tenga al menos 2 coordenadas (lat, long)
                        if (coordinates.Length < 2)
                            continue;

                        var latitudeFence = Conversions.GetDouble(coordinates[0].Trim(), 0);
                        var longitudeFence = Conversions.GetDouble(coordinates[1].Trim(), 0);
                        var radio = Conversions.GetDouble(poligno.radius, 0);

                        // Validar que las coordenadas parseadas sean válidas
                        if (latitudeFence == 0 || longitudeFence == 0 || radio <= 0)
                            continue;

                        // The distance is multiplied by 1000 before the comparison, so the radius
                        // is read in units a thousandth the size of GetDistance's. For example, a
                        // distance of 0.25 becomes 250, which is inside a radius of 300. The
                        // comparison is strict, so a point exactly on the edge does not match.
                        if (MathHelper.GetDistance(currentLatitude, currentLongitude, latitudeFence, longitudeFence) * 1000 < radio)
                        {
                            // If the shape's zone is not among the candidates, the search goes on
                            // to the next shape.
                            var zoneRef = zonesDto.FirstOrDefault(x => x.IdZones == poligno.idZones);

                            if (zoneRef == null)
                                continue;

                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + " Found zone: " + zoneRef.Name);
                            return ValidateZoneSchedule(zoneRef, checkHour);
                        }
                    }
                    else
                    {
                        // Each vertex is stored as (latitude, longitude) in a single-precision
                        // PointF, and the current position uses the same axis order. Both must
                        // keep this order for the containment test to be consistent.
                        var coordinatesPolygons = new List<PointF>();

                        foreach (var coordinates in poligno.coordinates)
                        {
                            // Validar coordenadas individuales
                            if (string.IsNullOrWhiteSpace(coordinates.coordinates))
                                continue;

                            string[] arrayCoordinates = coordinates.coordinates.Split(',');
                            
                            // Validar que tenga al menos 2 coordenadas
                            if (arrayCoordinates.Length < 2)
                                continue;

                            var latitud = Conversions.GetDouble(arrayCoordinates[0].Trim(), 0);
                            var longitud = Conversions.GetDouble(arrayCoordinates[1].Trim(), 0);

                            // Validar que las coordenadas parseadas sean válidas
                            if (latitud == 0 || longitud == 0)
                                continue;

                            coordinatesPolygons.Add(new PointF(Convert.ToSingle(latitud), Convert.ToSingle(longitud)));
                        }

                        // Validar que haya al menos 3 puntos para formar un polígono
                        if (coordinatesPolygons.Count >= 3 && MathHelper.IsCurrentLocationInPolygon(coordinatesPolygons.ToArray(),
                            new PointF(Convert.ToSingle(currentLatitude), Convert.ToSingle(currentLongitude))))
                        {
                            var zoneRef = zonesDto.FirstOrDefault(x => x.IdZones == poligno.idZones);

                            if (zoneRef != null)
                            {
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + " Found zone: " + zoneRef.Name);
                                return ValidateZoneSchedule(zoneRef, checkHour);
                            }
                        }
                    }
                }

                // No shape contained the point.
                return new ResultDto<ZoneDto>
                {
                    Success = false,
                    ErrorType = ErrorType.MovementNotAllowedInZone,
                    ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                };
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
                return new ResultDto<ZoneDto>
                {
                    Success = false,
                    ErrorType = ErrorType.MovementNotAllowedInZone,
                    ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                };
            }
        }

        /// <summary>
        /// When checkHour is false, the zone is accepted as is. Otherwise the zone's start and end
        /// times of day are placed on today's date and compared with the current time.
        /// </summary>
        private ResultDto<ZoneDto> ValidateZoneSchedule(ZoneDto zoneDto, bool checkHour)
        {
            if (checkHour)
            {
                var inicio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, zoneDto.StartHour.Hour, zoneDto.StartHour.Minute, zoneDto.StartHour.Second);
                var fin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, zoneDto.EndHour.Hour, zoneDto.EndHour.Minute, zoneDto.EndHour.Second);

                // Handles windows that cross midnight. For example, with a zone open from 22:00 to
                // 06:00: at 02:00 the time is before today's 06:00, so the start moves back to
                // 22:00 yesterday. At 23:00 the end moves forward to 06:00 tomorrow. At 12:00 the
                // end also moves forward, but 12:00 is still before today's 22:00 start, so the
                // check below rejects it.
                if (fin < inicio)
                {
                    if (DateTime.Now <= fin)
                        inicio = inicio.AddDays(-1);
                    else
                        fin = fin.AddDays(1);
                }

                // Both bounds are inclusive, so a movement exactly at the start or end time is
                // allowed.
                if (DateTime.Now < inicio || DateTime.Now > fin)
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.ScheduleZoneNotAllowed,
                        ErrorMessage = Resx.ItIsNotPermittedToMoveInThisAreaAtThisTime
                    };
                }
            }

            var result = new ResultDto<ZoneDto>
            {
                Success = true,
                Data = zoneDto
            };

            return result;
        }
    }
}
