using System.Collections.Generic;

namespace AlarmCenter.Services
{
    /// <summary>
    /// Marker of the service contracts that the host serves.
    /// </summary>
    public interface IAlarmCenterServiceContract
    {
    }

    /// <summary>
    /// IDs of aggregate roots, in string form, as one declared type across the service boundary.
    /// </summary>
    public class IDList : List<string>
    {
    }

    /// <summary>
    /// An aggregate root is identified by its string ID, the key column of its table.
    /// </summary>
    public interface IAggregateRoot
    {
        string ID { get; }
    }

    public interface IDomainService
    {
    }

    public class DomainService : IDomainService
    {
    }
}
