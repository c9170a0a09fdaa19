/*
 * Equip repository contract: generic IRepository<Equip> operations plus a name lookup by equipment
 * number.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;

namespace AlarmCenter.Services.Energy.Repositories
{
    public interface IEquipRepository:IRepository<Equip>
    {
        string GetName(int equipno);
    }
}
