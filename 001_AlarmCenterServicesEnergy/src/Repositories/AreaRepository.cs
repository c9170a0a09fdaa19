/*
 * Area repository with no members of its own; every data operation is inherited from
 * DapperRepository<Area> over the given context.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class AreaRepository : DapperRepository<Models.Area>, IAreaRepository
    {
        public AreaRepository(IRepositoryContext context) : base(context) { }
    }
}
