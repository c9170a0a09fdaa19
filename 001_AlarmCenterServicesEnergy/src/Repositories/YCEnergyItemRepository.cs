/*
 * YCEnergyItem repository with no members of its own; DapperRepository<YCEnergyItem> supplies all
 * data access over the given context.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class YCEnergyItemRepository:DapperRepository<YCEnergyItem>,IYCEnergyItemRepository
    {
        public YCEnergyItemRepository(IRepositoryContext context) : base(context) { }
    }
}
