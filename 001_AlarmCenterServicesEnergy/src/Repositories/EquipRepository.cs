/*
 * Equip repository whose GetName maps an equipment number to the equip_nm of the matching row.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class EquipRepository:DapperRepository<Equip>,IEquipRepository
    {
        public EquipRepository(IRepositoryContext context) : base(context) { }

        public string GetName(int equipno)
        {
            // Filters on equip_no and casts the Find result to Equip before reading equip_nm.
            var equip = (Equip)Find(Specification<Models.Equip>.Eval(e => e.equip_no == equipno));
            return equip.equip_nm;
        }
    }
}
