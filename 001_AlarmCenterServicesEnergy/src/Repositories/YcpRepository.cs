/*
 * Ycp repository whose GetName finds a row by the pair of equipment number and yc number and
 * returns its yc_nm.
 */
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Energy.Repositories
{
    internal class YcpRepository : DapperRepository<Ycp>, IYcpRepository
    {
        public YcpRepository(IRepositoryContext context) : base(context) { }

        public string GetName(int equipno, int ycno)
        {
            // Both equip_no and yc_no must match; the Find result is cast to Ycp.
            var ycp = (Ycp)Find(Specification<Ycp>.Eval(yc => yc.equip_no == equipno && yc.yc_no == ycno));
            return ycp.yc_nm;
        }
    }
}
