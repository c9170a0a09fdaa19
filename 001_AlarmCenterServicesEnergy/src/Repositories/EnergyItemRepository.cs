/*
 * EnergyItem repository adding no members; data access comes entirely from
 * DapperRepository<EnergyItem> over the supplied context.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class EnergyItemRepository:DapperRepository<EnergyItem>,IEnergyItemRepository
    {
        public EnergyItemRepository(IRepositoryContext context) : base(context) { }
    }
}
