/*
 * Building repository that adds a lookup by building code on top of the inherited
 * DapperRepository<Building> operations.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class BuildingRepository:DapperRepository<Building>,IBuildingRepository
    {
        public BuildingRepository(IRepositoryContext context) : base(context) { }

        public Building GetBuildingByCode(string code)
        {
            // Matches on BuildCode and casts whatever Find returns to Building.
            return (Building)Find(
                Specification<Models.Building>.Eval(b => b.BuildCode == code));
        }
    }
}
