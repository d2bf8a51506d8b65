/*
 * Implements the sport repository contract over the shared generic repository, adding no queries.
 */
using track.application.Interfaces;

namespace track.infrastructure.data.Repositories;

public class SportRepository : ISportRepository
{
    private readonly GenericRepository _repository;

    public SportRepository(GenericRepository repository)
    {
        _repository = repository;
    }
}
