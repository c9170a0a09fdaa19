/*
 * Repository of YCEnergyItem aggregate roots, with only the inherited IRepository members.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;

namespace AlarmCenter.Services.Energy.Repositories
{
    public interface IYCEnergyItemRepository : IRepository<YCEnergyItem>
    {
    }
}
