/*
 * Loads the non-deleted panels and sensors attached to one parking lot, using raw SQL through
 * GenericRepository.QueryCustom. Both queries filter by the same lot id and use AS aliases to map
 * camelCase columns onto PascalCase DTO properties. Neither query sorts its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ParkRepository : IParkRepository
    {
        private readonly GenericRepository _repository;

        public ParkRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public List<ParkingLotPanelDto> GetParkingLotPanels(Guid idParkingLots)
        {
            const string sql = @"
SELECT idParkingLotsPanels AS IdParkingLotsPanels, idDevices AS IdDevices, idRelay AS IdRelay,
       idParkingLots AS IdParkingLots, idParkingLotsStates AS IdParkingLotsStates, idPanels AS IdPanels,
       infoDisplay AS InfoDisplay, createdAt AS CreatedAt, updatedAt AS UpdatedAt, deletedAt AS DeletedAt
FROM ParkingLotsPanels
WHERE deletedAt IS NULL AND idParkingLots = @id";
            // The SQL parameter is named @id, so the anonymous object renames idParkingLots to id
            // to match it.
            return _repository.QueryCustom<ParkingLotPanelDto>(sql, new { id = idParkingLots }).ToList();
        }

        public List<ParkingLotSensorDto> GetParkingLotSensors(Guid idParkingLots)
        {
            const string sql = @"
SELECT idParkingLotSensors AS IdParkingLotSensors, idParkingLots AS IdParkingLots, idSensor1 AS IdSensor1, idSensor2 AS IdSensor2,
       idMovimentsDirection AS IdMovimentsDirection, sensorsInterval AS SensorsInterval, isOcupationCounter AS IsOcupationCounter,
       idDevice AS IdDevice, idDoor AS IdDoor, createdAt AS CreatedAt, updatedAt AS UpdatedAt, deletedAt AS DeletedAt
FROM ParkingLotSensors
WHERE deletedAt IS NULL AND idParkingLots = @id";
            return _repository.QueryCustom<ParkingLotSensorDto>(sql, new { id = idParkingLots }).ToList();
        }
    }
}
