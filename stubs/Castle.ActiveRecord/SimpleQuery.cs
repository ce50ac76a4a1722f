// Stand-in for Castle ActiveRecord: an HQL query with positional parameters,
// run by ActiveRecordBase.ExecuteQuery.
using System;

namespace Castle.ActiveRecord.Queries
{
    public class SimpleQuery
    {
        public SimpleQuery(Type returnType, string hql, params object[] positionalParameters)
        {
            ReturnType = returnType;
            Hql = hql;
            PositionalParameters = positionalParameters;
        }

        public Type ReturnType { get; }
        public string Hql { get; }
        public object[] PositionalParameters { get; }
    }
}
