/*
 * Ycp repository contract: IRepository<Ycp> operations plus a name lookup by equipment and yc
 * numbers.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;

namespace AlarmCenter.Services.Energy.Repositories
{
    public interface IYcpRepository:IRepository<Ycp>
    {
        string GetName(int equipno, int ycno);
    }
}
