using System;
using System.Linq.Expressions;

namespace AlarmCenter.Services.Specifications
{
    /// <summary>
    /// A condition on aggregate roots that a repository turns into its query.
    /// </summary>
    public class Specification<T>
    {
        Specification(Expression<Func<T, bool>> expression)
        {
            Expression = expression;
        }

        public Expression<Func<T, bool>> Expression { get; }

        public static Specification<T> Eval(Expression<Func<T, bool>> expression)
        {
            return new Specification<T>(expression);
        }
    }
}
