/*
 * BuildingArea repository adding no members; its data access is inherited from
 * DapperRepository<BuildingArea> over the supplied context.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class BuildingAreaRepository:DapperRepository<BuildingArea>,IBuildingAreaRepository
    {
        public BuildingAreaRepository(IRepositoryContext context) : base(context) { }
    }
}
