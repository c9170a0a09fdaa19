using System;
using System.Collections.Generic;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Repositories
{
    /// <summary>
    /// Storage of one kind of aggregate root; every call takes effect at once.
    /// </summary>
    public interface IRepository<TAggregateRoot> where TAggregateRoot : class, IAggregateRoot
    {
        void Add(TAggregateRoot aggregateRoot);

        void Update(TAggregateRoot aggregateRoot);

        void Remove(TAggregateRoot aggregateRoot);

        /// <summary>
        /// The root with that ID, or null.
        /// </summary>
        TAggregateRoot GetByKey(string key);

        TAggregateRoot GetByKey(Guid key);

        /// <summary>
        /// The first root that satisfies the specification, or null.
        /// </summary>
        TAggregateRoot Find(Specification<TAggregateRoot> specification);

        IEnumerable<TAggregateRoot> FindAll();

        IEnumerable<TAggregateRoot> FindAll(Specification<TAggregateRoot> specification);
    }

    /// <summary>
    /// The store that the repositories work on.
    /// </summary>
    public interface IRepositoryContext
    {
    }
}
