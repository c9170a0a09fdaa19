/*
 * Stores aggregate roots in MariaDB or MySQL through Dapper, building all SQL by reflection over
 * the root's type. The table is the class name and the columns are the public read/write
 * properties that the context's configuration does not ignore. Add, Update and Remove bind
 * @-parameters to the entity's own properties. The reads select that same column list, and Dapper
 * maps each row back by column name. A specification's expression tree becomes a WHERE clause
 * whose values go into numbered parameters, and every call opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Repositories.Dapper
{
    /// <summary>
    /// Stores aggregate roots in the table named after their class: one column per public
    /// read/write property that the configuration does not ignore, keyed by the column ID.
    /// Each call runs its statement at once, with every value as a parameter.
    /// </summary>
    public class DapperRepository<TAggregateRoot> : IRepository<TAggregateRoot>
        where TAggregateRoot : class, IAggregateRoot
    {
        /// <summary>
        /// Static, so it is computed once for each closed generic type. The backticks are MySQL
        /// identifier quotes, so a class named Building gives `Building`.
        /// </summary>
        static readonly string table = Quote(typeof(TAggregateRoot).Name);
        readonly IDapperRepositoryContext context;

        public DapperRepository(IRepositoryContext context)
        {
            // Any other IRepositoryContext fails here with InvalidCastException, because the
            // repository needs both CreateConnection and Configuration.
            this.context = (IDapperRepositoryContext)context;
        }

        static string Quote(string identifier)
        {
            return "`" + identifier + "`";
        }

        /// <summary>
        /// Recomputed on every call, so an Ignore registered after the repository was built still
        /// takes effect on the next statement. The list keeps ID if the type has such a property,
        /// and Update filters it out by name.
        /// </summary>
        List<string> Columns()
        {
            return typeof(TAggregateRoot).GetProperties()
                .Where(p => p.CanRead && p.CanWrite && !context.Configuration.IsIgnored(typeof(TAggregateRoot), p.Name))
                .Select(p => p.Name)
                .ToList();
        }

        /// <summary>
        /// Dapper opens the closed connection itself, and the using block disposes it after the
        /// statement. The affected-row count is discarded, so a statement that matches no row
        /// raises nothing.
        /// </summary>
        void Execute(string sql, object param)
        {
            using (var connection = context.CreateConnection())
                connection.Execute(sql, param);
        }

        /// <summary>
        /// With Columns giving ID and Name, this builds "SELECT `ID`, `Name` FROM `Building`", plus
        /// " WHERE " and the clause when one is given. A null where reads the whole table.
        /// </summary>
        IEnumerable<TAggregateRoot> Query(string where, object param)
        {
            string sql = string.Format("SELECT {0} FROM {1}", string.Join(", ", Columns().Select(Quote)), table);
            if (where != null)
                sql += " WHERE " + where;
            // ToList reads every row while the connection is still open, before the using disposes
            // it.
            using (var connection = context.CreateConnection())
                return connection.Query<TAggregateRoot>(sql, param).ToList();
        }

        public void Add(TAggregateRoot aggregateRoot)
        {
            var columns = Columns();
            Execute(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table,
                string.Join(", ", columns.Select(Quote)), string.Join(", ", columns.Select(c => "@" + c))), aggregateRoot);
        }

        /// <summary>
        /// Writes every non-ID column, so a property that is null on the entity becomes NULL in the
        /// row. A root whose ID matches no row changes nothing.
        /// </summary>
        public void Update(TAggregateRoot aggregateRoot)
        {
            Execute(string.Format("UPDATE {0} SET {1} WHERE `ID` = @ID", table,
                string.Join(", ", Columns().Where(c => c != "ID").Select(c => Quote(c) + " = @" + c))), aggregateRoot);
        }

        public void Remove(TAggregateRoot aggregateRoot)
        {
            // Only the entity's ID is read, through @ID.
            Execute(string.Format("DELETE FROM {0} WHERE `ID` = @ID", table), aggregateRoot);
        }

        public TAggregateRoot GetByKey(string key)
        {
            // The anonymous object supplies @key. With no match, FirstOrDefault gives null.
            return Query("`ID` = @key", new { key }).FirstOrDefault();
        }

        /// <summary>
        /// Guid.ToString gives the lowercase, hyphenated "D" form, so this matches only IDs stored
        /// in that form.
        /// </summary>
        public TAggregateRoot GetByKey(Guid key)
        {
            return GetByKey(key.ToString());
        }

        public TAggregateRoot Find(Specification<TAggregateRoot> specification)
        {
            // Reads every matching row and keeps the first. With no ORDER BY, which row comes
            // first is up to the database.
            return FindAll(specification).FirstOrDefault();
        }

        public IEnumerable<TAggregateRoot> FindAll()
        {
            return Query(null, null);
        }

        public IEnumerable<TAggregateRoot> FindAll(Specification<TAggregateRoot> specification)
        {
            // One DynamicParameters collects the values of all comparisons, so their numbered
            // names stay distinct across the whole clause.
            var parameters = new DynamicParameters();
            return Query(Where(specification.Expression.Body, parameters), parameters);
        }

        /// <summary>
        /// Turns the condition into SQL: comparisons of a property with a value, joined by AND.
        /// </summary>
        static string Where(Expression condition, DynamicParameters parameters)
        {
            // Only AndAlso and Equal are understood. An OrElse, a NotEqual, a method call or a
            // bare bool property ends in NotSupportedException.
            switch (condition.NodeType)
            {
                case ExpressionType.AndAlso:
                    var both = (BinaryExpression)condition;
                    // The left side is translated first, so it takes the lower parameter numbers.
                    return "(" + Where(both.Left, parameters) + " AND " + Where(both.Right, parameters) + ")";
                case ExpressionType.Equal:
                    var comparison = (BinaryExpression)condition;
                    // The column is the side that reads a member straight off the lambda
                    // parameter, such as x.Name. The other side is compiled and run on its own, so
                    // it may be a constant or a captured variable but must not use the parameter.
                    bool columnLeft = comparison.Left is MemberExpression m && m.Expression is ParameterExpression;
                    // When the left side is not such a member, the right is taken as the column. A
                    // right side that is no member expression then fails this cast.
                    var column = (MemberExpression)(columnLeft ? comparison.Left : comparison.Right);
                    object value = Expression.Lambda(columnLeft ? comparison.Right : comparison.Left).Compile().DynamicInvoke();
                    // A null value gives IS NULL, because "= NULL" is never true in SQL.
                    if (value == null)
                        return Quote(column.Member.Name) + " IS NULL";
                    // Names follow the count of parameters already added. Tracing x => x.A == 1 &&
                    // x.B == "b" gives "(`A` = @p0 AND `B` = @p1)".
                    string name = "p" + parameters.ParameterNames.Count();
                    parameters.Add(name, value);
                    return Quote(column.Member.Name) + " = @" + name;
                default:
                    throw new NotSupportedException("A specification cannot hold " + condition);
            }
        }
    }
}
