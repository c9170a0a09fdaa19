/*
 * Wraps one reply: its type code and its rows of T.
 */
using System.Collections.Generic;

namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class DataResult<T>
    {
        public string TYPE { get; set; }
        public IEnumerable<T> DATAS { get; set; }
    }
}
