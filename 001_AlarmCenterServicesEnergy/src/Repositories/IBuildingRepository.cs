/*
 * Building repository contract: the generic IRepository<Building> operations plus a lookup by
 * building code.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;

namespace AlarmCenter.Services.Energy.Repositories
{
    public interface IBuildingRepository:IRepository<Building>
    {
        Building GetBuildingByCode(string code);
    }
}
