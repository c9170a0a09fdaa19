using System;
using System.Collections.Generic;
using AlarmCenter.Services.Repositories;

namespace AlarmCenter.Services
{
    /// <summary>
    /// Base of the service implementations: creates, updates and deletes aggregate roots from
    /// lists of data objects, mapped with AutoMapper and saved through a repository at once.
    /// </summary>
    public abstract class ApplicationService
    {
        protected ApplicationService(IRepositoryContext context)
        {
            Context = context;
        }

        protected IRepositoryContext Context { get; }

        /// <summary>
        /// Each data object goes through processDto, is mapped to an aggregate root that goes
        /// through processRoot and is added; the added roots come back mapped to data objects.
        /// </summary>
        protected TList PerformCreateObjects<TList, TDto, TRoot>(TList dataObjects, IRepository<TRoot> repository,
            Action<TDto> processDto, Action<TRoot> processRoot)
            where TList : List<TDto>, new()
            where TRoot : class, IAggregateRoot
        {
            TList result = new TList();
            foreach (TDto dto in dataObjects)
            {
                processDto?.Invoke(dto);
                TRoot root = AutoMapper.Mapper.Map<TDto, TRoot>(dto);
                processRoot?.Invoke(root);
                repository.Add(root);
                result.Add(AutoMapper.Mapper.Map<TRoot, TDto>(root));
            }
            return result;
        }

        /// <summary>
        /// Each data object names its stored root through getID; update copies the data object
        /// onto that root, which is then saved and returned mapped to a data object.
        /// </summary>
        protected TList PerformUpdateObjects<TList, TDto, TRoot>(TList dataObjects, IRepository<TRoot> repository,
            Func<TDto, string> getID, Action<TRoot, TDto> update)
            where TList : List<TDto>, new()
            where TRoot : class, IAggregateRoot
        {
            TList result = new TList();
            foreach (TDto dto in dataObjects)
            {
                TRoot root = repository.GetByKey(getID(dto));
                update(root, dto);
                repository.Update(root);
                result.Add(AutoMapper.Mapper.Map<TRoot, TDto>(root));
            }
            return result;
        }

        /// <summary>
        /// Each ID is parsed to a Guid and handed to preDelete before its root is removed.
        /// </summary>
        protected void PerformDeleteObjects<TRoot>(IDList ids, IRepository<TRoot> repository, Action<Guid> preDelete = null)
            where TRoot : class, IAggregateRoot
        {
            foreach (string id in ids)
            {
                Guid key = new Guid(id);
                preDelete?.Invoke(key);
                TRoot root = repository.GetByKey(key);
                if (root != null)
                    repository.Remove(root);
            }
        }
    }
}
